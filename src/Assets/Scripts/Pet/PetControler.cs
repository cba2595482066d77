/*
 * Sets up a pet object and runs its combat, follow and sleep behaviour. Awake collects the child
 * objects under "Guns" and "MissileLaunchers" and creates a hidden sleep aura. Install acts only
 * once: it installs every gun and launcher at the pet's level, applies the special skill, and then
 * hands off to the per-name component's InstallMore. AddBonusFromOther, GetCurrentBonusToPC,
 * SetFollow and the sleep methods do nothing until Install has run, because they rely on state set
 * there. The special skill changes the same guns that SetUpSleep and SetUpWakeUp pause and resume,
 * along with the item launchers kept in itemLaunCher.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class PetControler : MonoBehaviour
{
        public TypeOfPet type;                      //phân loại thú cưng
        public NameOfPet nameOfPet;                 //tên thú cưng
        /// <summary>
        /// Indexed by level minus one in GetCurrentBonusToPC, so element 0 is the bonus for level
        /// 1.
        /// </summary>
        public PetBonusToPc[] bonusToPc;            //bonus từ thú cưng cho người chơi
        public AuraOfPet aura;                      //aura của pet
        public SpecialSkill specialSkill;           //kỹ năng đặc biệt
        /// <summary>
        /// Used only when the special skill is throwItems; AddSpecialSkill instantiates it once for
        /// each call that reaches that case.
        /// </summary>
        public GameObject itemLauncherPrefab;       //prefab dùng cho thú cưng ném item ra ngoài

        /// <summary>
        /// Filled in Awake from the direct children of the "Guns" child, in hierarchy order. It
        /// stays null when the pet has no such child, and the loops over it check for that.
        /// </summary>
        protected GameObject[] guns;                //array chứa các súng gắn lên súng
        /// <summary>
        /// Built by GetControlersOfGun on its first call and then cached, so it reflects guns as
        /// they were at that moment.
        /// </summary>
        protected GunControler[] gunControler;      //array chứa script quản lý súng
        /// <summary>
        /// Filled in Awake like guns, from the direct children of "MissileLaunchers"; null when
        /// that child is absent.
        /// </summary>
        protected GameObject[] missileLaunchers;    //array chứa các phi đạn mà pet có
        protected MissileLauncherControler[] missileLauncherControler;        //array chứa các script quản lý phi đạn
        /// <summary>
        /// Created empty in Install. The throwItems skill adds launchers to it, and the sleep
        /// methods toggle their canThrow flags.
        /// </summary>
        protected List<GameObject> itemLaunCher = null;      //list chứa các item launcher
        /// <summary>
        /// Set once in Install and passed to each gun's and launcher's Install; GetCurrentBonusToPC
        /// treats it as 1-based.
        /// </summary>
        protected int level;                        //level của thú cưng
        /// <summary>
        /// Stops Install from running twice and keeps several public methods inert before setup.
        /// </summary>
        protected bool isInstalled = false;         //cờ check thú cưng được cài đặt xong chưa
        protected bool hasFollowed = false;         //cờ check có dc phép follow player hay pet khác
        protected bool isSleepping;                 //cờ check thú cưng đang ngủ
        /// <summary>
        /// Set true by Install and cleared only by the insomnia skill, which runs after it, so a
        /// pet with insomnia never goes to sleep.
        /// </summary>
        protected bool canSleep;                    //thú cưng có thể ngủ được hay không
        protected GameObject objFollow = null;      //object player hay pet mà thú cưng sẽ follow
        protected float speedFollow;                //tốc độ pet follow theo player hay pet khác
        protected float damageBonusFormPcPlayer;    //bonus damage cho pet từ người chơi
        protected SpecialSkillPetBonusToPc specialSkillPetBonusToPc = null; //special skill bonus cho người chơi
        /// <summary>
        /// Handle of the pending DoActionWakeUp coroutine. A non-null value means a wake-up is
        /// already queued, which SetUpWakeUp checks so it does not queue a second one.
        /// </summary>
        protected IEnumerator actionWakeUp = null;  //hành động đánh thức đang chờ

        protected void Awake()
        {
                //nếu có 1 object Guns 
                // thì sẽ quét hết các component bên trong 
                //và lưu trữ lại , khi design chỉ cần thêm 1 súng con vào là dc
                Transform gunsParent = this.gameObject.transform.FindChild("Guns");
                if (gunsParent != null) {
                        guns = new GameObject[gunsParent.childCount];
                        for (int i = 0; i < guns.Length; i++)
                                guns[i] = gunsParent.GetChild(i).gameObject;
                }
                //nếu có 1 object MissileLauncher 
                // thì sẽ quét hết các component bên trong 
                //và lưu trữ lại , khi design chỉ cần thêm 1 súng con vào là dc
                Transform missileLaunchersParent = this.gameObject.transform.FindChild("MissileLaunchers");
                if (missileLaunchersParent != null) {
                        missileLaunchers = new GameObject[missileLaunchersParent.childCount];
                        for (int i = 0; i < missileLaunchers.Length; i++)
                                missileLaunchers[i] = missileLaunchersParent.GetChild(i).gameObject;
                }
                // The aura is created hidden and parented to the pet so it moves with it; after
                // this, SetUpSleep and DoActionWakeUp only toggle it. Both check SleepAura for
                // null before using it.
                if (aura.sleepAuraInfo.auraPrefab != null) {
                        aura.SleepAura = Instantiate(aura.sleepAuraInfo.auraPrefab);
                        aura.SleepAura.transform.SetParent(transform);
                        aura.SleepAura.transform.localPosition = aura.sleepAuraInfo.positionLocal;
                        aura.SleepAura.SetActive(false);
                }
        }

        /// <summary>
        /// Sets the pet up at level _lv; a non-null _specialSkill replaces the one assigned on the
        /// object. Later calls return at once, so reinstalling cannot change the level or the
        /// skill.
        /// </summary>
        public void Install(int _lv, SpecialSkill _specialSkill = null)
        {
                if (isInstalled) return;
                isInstalled = true;
                // Reset before AddSpecialSkill so the insomnia skill can turn it off afterwards.
                canSleep = true;

                level = _lv;
                // Fixed Lerp rate used by FollowObj; see the worked example there.
                speedFollow = 40.0f;

                // Must exist before AddSpecialSkill runs, because the throwItems case adds to it.
                itemLaunCher = new List<GameObject>();

                //các bonus khởi tạo ban đầu
                specialSkillPetBonusToPc = null;

                //cài đặt súng nếu có
                if (guns != null) {
                        // Each gun child must carry a GunControler, or GetComponent returns null
                        // and the call throws.
                        for (int i = 0; i < guns.Length; i++) {
                                GunControler gun = guns[i].GetComponent<GunControler>();
                                gun.Install(level);
                        }
                }
                //cài đặt phi đan nếu có
                if (missileLaunchers != null) {
                        for (int i = 0; i < missileLaunchers.Length; i++) {
                                // Null launcher entries are skipped.
                                if (missileLaunchers[i] != null)
                                        missileLaunchers[i].GetComponent<MissileLauncherControler>().Install(level); //cài đặt phi đạn
                        }
                }

                //lấy special skill dc truyền vào và cập nhật lại 
                if (_specialSkill != null) specialSkill = _specialSkill;
                //cài đặt special skill
                AddSpecialSkill();
                //tùy vào tên thú cưng mà cài đặt lại
                switch (nameOfPet) {
                        // Each listed name expects its matching per-name component on the same
                        // object. That component's InstallMore runs last, after the guns,
                        // launchers and special skill are set. If the component is absent,
                        // GetComponent returns null and the call throws. Names not listed get no
                        // extra step.
                        case NameOfPet.pet000:
                                GetComponent<Pet000Controler>().InstallMore();
                                break;
                        case NameOfPet.pet001:
                                GetComponent<Pet001Controler>().InstallMore();
                                break;
                        case NameOfPet.pet002:
                                GetComponent<Pet002Controler>().InstallMore();
                                break;
                        case NameOfPet.pet003:
                                GetComponent<Pet003Controler>().InstallMore();
                                break;
                        case NameOfPet.pet004:
                                GetComponent<Pet004Controler>().InstallMore();
                                break;
                        case NameOfPet.pet005:
                                GetComponent<Pet005Controler>().InstallMore();
                                break;
                        case NameOfPet.pet006:
                                GetComponent<Pet006Controler>().InstallMore();
                                break;
                        case NameOfPet.pet007:
                                GetComponent<Pet007Controler>().InstallMore();
                                break;
                        case NameOfPet.pet008:
                                GetComponent<Pet008Controler>().InstallMore();
                                break;
                        case NameOfPet.pet009:
                                GetComponent<Pet009Controler>().InstallMore();
                                break;
                        case NameOfPet.pet010:
                                GetComponent<Pet010Controler>().InstallMore();
                                break;
                        case NameOfPet.pet011:
                                GetComponent<Pet011Controler>().InstallMore();
                                break;
                        case NameOfPet.pet012:
                                GetComponent<Pet012Controler>().InstallMore();
                                break;
                        case NameOfPet.pet013:
                                GetComponent<Pet013Controler>().InstallMore();
                                break;
                        case NameOfPet.pet014:
                                GetComponent<Pet014Controler>().InstallMore();
                                break;
                        case NameOfPet.pet015:
                                GetComponent<Pet015Controler>().InstallMore();
                                break;
                        case NameOfPet.pet016:
                                GetComponent<Pet016Controler>().InstallMore();
                                break;
                        case NameOfPet.pet017:
                                GetComponent<Pet017Controler>().InstallMore();
                                break;
                        case NameOfPet.pet018:
                                GetComponent<Pet018Controler>().InstallMore();
                                break;
                        case NameOfPet.pet019:
                                GetComponent<Pet019Controler>().InstallMore();
                                break;
                        case NameOfPet.pet020:
                                GetComponent<Pet020Controler>().InstallMore();
                                break;
                        case NameOfPet.pet021:
                                GetComponent<Pet021Controler>().InstallMore();
                                break;
                        case NameOfPet.pet022:
                                GetComponent<Pet022Controller>().InstallMore();
                                break;
                        case NameOfPet.pet023:
                                GetComponent<Pet023Controller>().InstallMore();
                                break;
                        case NameOfPet.pet024:
                                GetComponent<Pet024Controller>().InstallMore();
                                break;
                        case NameOfPet.pet025:
                                GetComponent<Pet025Controller>().InstallMore();
                                break;
                        case NameOfPet.pet026:
                                GetComponent<Pet026Controller>().InstallMore();
                                break;
                        case NameOfPet.pet027:
                                GetComponent<Pet027Controller>().InstallMore();
                                break;
                        case NameOfPet.pet028:
                                GetComponent<Pet028Controller>().InstallMore();
                                break;
                        case NameOfPet.pet029:
                                GetComponent<Pet029Controller>().InstallMore();
                                break;
                        case NameOfPet.pet030:
                                GetComponent<Pet030Controller>().InstallMore();
                                break;
                        case NameOfPet.pet031:
                                GetComponent<Pet031Controller>().InstallMore();
                                break;
                        case NameOfPet.pet032:
                                GetComponent<Pet032Controller>().InstallMore();
                                break;
                        case NameOfPet.pet033:
                                GetComponent<Pet033Controller>().InstallMore();
                                break;
                        case NameOfPet.pet034:
                                GetComponent<Pet034Controller>().InstallMore();
                                break;
                        case NameOfPet.pet035:
                                GetComponent<Pet035Controller>().InstallMore();
                                break;
                        case NameOfPet.pet036:
                                GetComponent<Pet036Controller>().InstallMore();
                                break;
                        case NameOfPet.pet037:
                                GetComponent<Pet037Controller>().InstallMore();
                                break;
                        case NameOfPet.pet038:
                                GetComponent<Pet038Controller>().InstallMore();
                                break;
                        case NameOfPet.pet039:
                                GetComponent<Pet039Controller>().InstallMore();
                                break;
                        case NameOfPet.pet040:
                                GetComponent<Pet040Controller>().InstallMore();
                                break;
                }
        }

        /// <summary>
        /// Applies specialSkill.type. Element and stat skills change every gun in place,
        /// player-bonus skills build a new SpecialSkillPetBonusToPc, insomnia blocks sleep, and
        /// throwItems spawns an item launcher. The gun changes build on whatever values the guns
        /// currently hold, so a second call applies them again.
        /// </summary>
        public void AddSpecialSkill()
        {
                if (specialSkill.type == SpecialSkillType.none) return;
                switch (specialSkill.type) {
                        // The element cases only overwrite each gun's bullet element, so the
                        // element applied last is the one that stays.
                        case SpecialSkillType.applyFireElement:
                                if (guns != null) {
                                        for (int i = 0; i < guns.Length; i++) {
                                                GunControler gun = guns[i].GetComponent<GunControler>();
                                                gun.elementOfBullet = BulletInfo.Element.fire;
                                        }
                                }
                                break;
                        case SpecialSkillType.applyIceElement:
                                if (guns != null) {
                                        for (int i = 0; i < guns.Length; i++) {
                                                GunControler gun = guns[i].GetComponent<GunControler>();
                                                gun.elementOfBullet = BulletInfo.Element.ice;
                                        }
                                }
                                break;
                        case SpecialSkillType.applyLightningElement:
                                if (guns != null) {
                                        for (int i = 0; i < guns.Length; i++) {
                                                GunControler gun = guns[i].GetComponent<GunControler>();
                                                gun.elementOfBullet = BulletInfo.Element.lightning;
                                        }
                                }
                                break;
                        case SpecialSkillType.applyDarkElement:
                                if (guns != null) {
                                        for (int i = 0; i < guns.Length; i++) {
                                                GunControler gun = guns[i].GetComponent<GunControler>();
                                                gun.elementOfBullet = BulletInfo.Element.dark;
                                        }
                                }
                                break;
                        case SpecialSkillType.increaseAttack:
                                //nếu có súng
                                if (guns != null) {
                                        for (int i = 0; i < guns.Length; i++) {
                                                GunControler script = guns[i].GetComponent<GunControler>();
                                                float dmg = script.GetDamageBasicOfBullet();
                                                // Raises the gun's current base damage by a
                                                // percentage: a base of 20 with bonus 25 becomes 20
                                                // + 20 * 25 / 100 = 25.
                                                dmg += dmg * specialSkill.bonus / 100;
                                                script.SetAgainDamageBasicOfBullet(dmg);
                                        }
                                }
                                break;
                        //tăng crítical của đạn
                        case SpecialSkillType.increaseCritical:
                                //nếu có súng
                                if (guns != null) {
                                        for (int i = 0; i < guns.Length; i++) {
                                                GunControler script = guns[i].GetComponent<GunControler>();
                                                float currentChanceCritical = script.GetCurrentCriticalChance();
                                                // Critical chance is raised by bonus as a flat
                                                // amount, not a percentage: 5 with bonus 10 becomes
                                                // 15.
                                                currentChanceCritical += specialSkill.bonus;
                                                script.SetAgainCriticalChance(currentChanceCritical);
                                        }
                                }
                                break;
                        //tăng time sử dụng skill hút coin của người chơi
                        case SpecialSkillType.increaseTimeUseMagnet:
                                // Each of these cases creates a fresh object with just one field
                                // set, replacing any earlier one. GetSpecialSkillPetBonusToPc
                                // returns it; it stays null for skills that do not reach these
                                // cases.
                                specialSkillPetBonusToPc = new SpecialSkillPetBonusToPc();
                                specialSkillPetBonusToPc.timeBonusUseMagnet = specialSkill.bonus;
                                break;
                        //tăng time sử dụng skill double score của người chơi
                        case SpecialSkillType.increaseTimeUseDoubleScore:
                                specialSkillPetBonusToPc = new SpecialSkillPetBonusToPc();
                                specialSkillPetBonusToPc.timeBonusUseDoubleScore = specialSkill.bonus;
                                break;
                        //tăng time sử dụng skill double bullet của người chơi
                        case SpecialSkillType.increaseTimeUseDualShot:
                                specialSkillPetBonusToPc = new SpecialSkillPetBonusToPc();
                                specialSkillPetBonusToPc.timeBonusUseDoubleBullet = specialSkill.bonus;
                                break;
                        //tăng time sử dụng skill power shot  của người chơi
                        case SpecialSkillType.increaseTimeUsePowerShot:
                                specialSkillPetBonusToPc = new SpecialSkillPetBonusToPc();
                                specialSkillPetBonusToPc.timeBonusUsePowerShot = specialSkill.bonus;
                                break;
                        //tăng % damage gây ra cho người chơi
                        case SpecialSkillType.increasePercentDamageToPlayer:
                                specialSkillPetBonusToPc = new SpecialSkillPetBonusToPc();
                                specialSkillPetBonusToPc.percentDamageBonus = specialSkill.bonus;
                                break;
                        //tăng % chí mạng gây ra cho người chơi
                        case SpecialSkillType.increasePercentCriticalToPlayer:
                                specialSkillPetBonusToPc = new SpecialSkillPetBonusToPc();
                                specialSkillPetBonusToPc.percentCriticalBonus = specialSkill.bonus;
                                break;
                        //tăng % gold bonus cho player
                        case SpecialSkillType.percentGoldBonus:
                                specialSkillPetBonusToPc = new SpecialSkillPetBonusToPc();
                                specialSkillPetBonusToPc.percentGoldBonus = specialSkill.bonus;
                                break;
                        //tăng % score bonus cho player
                        case SpecialSkillType.percentScoreBonus:
                                specialSkillPetBonusToPc = new SpecialSkillPetBonusToPc();
                                specialSkillPetBonusToPc.percentScoreBonus = specialSkill.bonus;
                                break;
                        //tăng bonus damage đối với pc00 của player
                        case SpecialSkillType.fanOfPc00:
                                specialSkillPetBonusToPc = new SpecialSkillPetBonusToPc();
                                specialSkillPetBonusToPc.hasBonusDamageToPc00 = true;
                                break;
                        //tăng bonus damage đối với pc01 của player
                        case SpecialSkillType.fanOfPc01:
                                specialSkillPetBonusToPc = new SpecialSkillPetBonusToPc();
                                specialSkillPetBonusToPc.hasBonusDamageToPc01 = true;
                                break;
                        //tăng bonus damage đối với pc02 của player
                        case SpecialSkillType.fanOfPc02:
                                specialSkillPetBonusToPc = new SpecialSkillPetBonusToPc();
                                specialSkillPetBonusToPc.hasBonusDamageToPc02 = true;
                                break;
                        //tăng bonus damage đối với pc03 của player
                        case SpecialSkillType.fanOfPc03:
                                specialSkillPetBonusToPc = new SpecialSkillPetBonusToPc();
                                specialSkillPetBonusToPc.hasBonusDamageToPc03 = true;
                                break;
                        //tăng bonus damage đối với pc04 của player
                        case SpecialSkillType.fanOfPc04:
                                specialSkillPetBonusToPc = new SpecialSkillPetBonusToPc();
                                specialSkillPetBonusToPc.hasBonusDamageToPc04 = true;
                                break;
                        //tăng bonus damage đối với pc05 của player
                        case SpecialSkillType.fanOfPc05:
                                specialSkillPetBonusToPc = new SpecialSkillPetBonusToPc();
                                specialSkillPetBonusToPc.hasBonusDamageToPc05 = true;
                                break;
                        //tăng bonus damage đối với pc06 của player
                        case SpecialSkillType.fanOfPc06:
                                specialSkillPetBonusToPc = new SpecialSkillPetBonusToPc();
                                specialSkillPetBonusToPc.hasBonusDamageToPc06 = true;
                                break;
                        //pet không ngủ
                        case SpecialSkillType.insomnia:
                                //đánh dấu là pet không thể ngủ
                                canSleep = false;
                                break;
                        //pet có thể chọc thủng giáp của enemy
                        case SpecialSkillType.shieldDestruction:
                                //nếu có súng
                                if (guns != null) {
                                        for (int i = 0; i < guns.Length; i++) {
                                                GunControler script = guns[i].GetComponent<GunControler>();
                                                float currentArmorPierce = script.GetCurrentArmorPierceDamageOfBullet();
                                                // Armor pierce is also raised by bonus as a flat
                                                // amount.
                                                script.SetAgainArmorPierceDamageOfBullet(currentArmorPierce + specialSkill.bonus);
                                        }
                                }
                                break;
                        //pet có thể ném item ra
                        case SpecialSkillType.throwItems:
                                // The launcher is spawned at the pet's position and parented to it
                                // so it travels with the pet. itemLauncherPrefab must be set and
                                // must carry an ItemLauncherController.
                                GameObject itemLauncherObject = (GameObject)Instantiate(itemLauncherPrefab, transform.position, Quaternion.identity);
                                itemLauncherObject.transform.SetParent(transform); //gán làm con của pet
                                ItemLauncherController itemLauncherController = itemLauncherObject.GetComponent<ItemLauncherController>();
                                // Installed with bonus and LOOP_FOREVER, then registered in
                                // itemLaunCher so SetUpSleep and DoActionWakeUp can switch its
                                // throwing off and on.
                                itemLauncherController.Install(specialSkill.bonus, Constant.LOOP_FOREVER); //cài đặt các thông số
                                itemLauncherController.SetUpThrowItem();//set up ném item
                                itemLaunCher.Add(itemLauncherObject);//add vào item launcher list
                                break;
                }
        }

        /// <summary>
        /// Raises each gun's base damage by the player's damage-bonus percentage. This happens only
        /// when the pet is installed, the player manager returns a controller, that controller
        /// allows bonuses to pets, and the pet has guns. The increase compounds per call: 30 with a
        /// bonus of 50 becomes 45, and a second call makes 67.5.
        /// </summary>
        public void AddBonusFromOther()
        {
                if (!isInstalled) return; //pet chưa được cài đặt thì trả về không làm gì
                //tăng damage cho pet nếu có được bonus đó từ skill của player
                float mulDamage = 0.0f;

                //nếu có ship được người chơi sử dụng lớn hơn = 1
                if (PcPlayerManager.GetInstance().GetControlerOfPlayer() != null && PcPlayerManager.GetInstance().GetControlerOfPlayer().CanBonusDamageToPets() && guns != null) {
                        for (int i = 0; i < guns.Length; i++) {
                                GunControler script = guns[i].GetComponent<GunControler>();
                                mulDamage = script.GetDamageBasicOfBullet();
                                mulDamage += mulDamage * PcPlayerManager.GetInstance().GetControlerOfPlayer().GetDamageBonusToPets() / 100;
                                script.SetAgainDamageBasicOfBullet(mulDamage);
                        }
                }
        }

        /// <summary>
        /// Returns the bonus entry for the current level. It returns null when the pet is not
        /// installed, when the array is missing or empty, when level is outside 1..Length, or when
        /// that entry is null. Level 3 reads bonusToPc[2]; level 0 returns null.
        /// </summary>
        public PetBonusToPc GetCurrentBonusToPC()
        {
                if (isInstalled == false) return null;
                //nếu không có bonus thì trả về null
                if (bonusToPc == null || bonusToPc.Length == 0) return null;
                //nếu level không nằm trong khoản thì trả về null
                if (level <= 0 || level > bonusToPc.Length) return null;

                if (bonusToPc[level - 1] == null) return null;
                //trả về bonus theo level hiện tại của pet
                return bonusToPc[level - 1];
        }

        public GameObject[] GetGuns()
        {
                return guns;
        }

        /// <summary>
        /// Looks up the GunControler components once and caches them. Entries for null guns stay
        /// null, and a pet without guns gets null.
        /// </summary>
        public GunControler[] GetControlersOfGun()
        {
                if (guns == null) return null;
                if (gunControler == null) {
                        gunControler = new GunControler[guns.Length];
                        for (int i = 0; i < gunControler.Length; i++) {
                                if (guns[i] != null) gunControler[i] = guns[i].GetComponent<GunControler>();
                        }
                }
                return gunControler;
        }

        public GameObject[] GetMissileLaunchers()
        {
                return missileLaunchers;
        }

        /// <summary>
        /// Same lazy caching as GetControlersOfGun, applied to the missile launchers.
        /// </summary>
        public MissileLauncherControler[] GetMissileLauncherControler()
        {
                if (missileLaunchers == null) return null;

                if (missileLauncherControler == null) {
                        missileLauncherControler = new MissileLauncherControler[missileLaunchers.Length];
                        for (int i = 0; i < missileLauncherControler.Length; i++) {
                                if (missileLaunchers[i] != null) missileLauncherControler[i] = missileLaunchers[i].GetComponent<MissileLauncherControler>();
                        }
                }
                return missileLauncherControler;
        }

        /// <summary>
        /// Null until a player-bonus skill is applied; Install clears it before applying the skill.
        /// </summary>
        public SpecialSkillPetBonusToPc GetSpecialSkillPetBonusToPc()
        {
                return specialSkillPetBonusToPc;
        }

        /// <summary>
        /// Starts following obj; the call is ignored before Install. The target itself is not
        /// checked here, so a null or destroyed target makes FollowObj destroy the pet on its first
        /// step.
        /// </summary>
        public void SetFollow(GameObject obj)
        {
                if (!isInstalled) return;
                objFollow = obj;
                hasFollowed = true;
                StartCoroutine(FollowObj());
        }

        private IEnumerator FollowObj()
        {
                while (hasFollowed) {
                        // Waiting first ties each move to the physics step, so the pet moves once
                        // per fixed update.
                        yield return new WaitForFixedUpdate();
                        // nếu player hoặc pet không bị destroy
                        // thì pet này sẽ 
                        if (objFollow != null) {
                                // Moves a fixed fraction of the remaining gap each step. With
                                // speedFollow 40 and a 0.02 s fixed step the factor is 0.8, so a
                                // 10-unit gap shrinks to 2, then to 0.4. Lerp clamps the factor at
                                // 1, so with longer steps the pet snaps straight onto the target.
                                transform.position = Vector3.Lerp(transform.position, objFollow.transform.position, speedFollow * Time.fixedDeltaTime);
                        }
                        // nếu bị destroy thì sẽ destroy luôn gameobject pet này
                        else {
                                // Unity's null check is also true for a destroyed object, so
                                // losing the target removes the pet itself and ends the loop.
                                Destroy(gameObject);
                                break;
                        }
                }
        }

        /// <summary>
        /// Puts the pet to sleep only after Install, only if insomnia has not cleared canSleep, and
        /// only when it is awake, so repeated calls change nothing. It shows the aura, pauses every
        /// gun and stops every item launcher from throwing.
        /// </summary>
        public void SetUpSleep() {
                if(!isInstalled) return;
                if(!canSleep) return;
                if(!isSleepping) {
                        isSleepping = true;
                        if (aura.SleepAura != null) aura.SleepAura.SetActive(true);
                        // GetControlersOfGun builds its cache on first use, so these repeated
                        // calls return the same array.
                        if (GetControlersOfGun() != null) {
                                for (int i = 0; i < GetControlersOfGun().Length; i++)
                                        GetControlersOfGun()[i].PauseShot();
                        }
                        for (int i = 0; i < itemLaunCher.Count; i++) {
                                itemLaunCher[i].GetComponent<ItemLauncherController>().canThrow = false;
                        }

                        // Any queued wake-up is stopped and its handle cleared, leaving
                        // SetUpWakeUp free to queue a new one.
                        if (actionWakeUp != null) StopCoroutine(actionWakeUp);
                        actionWakeUp = null;
                }
        }

        /// <summary>
        /// Queues a wake-up 0.5 s later, but only when the pet is installed, asleep and has no
        /// wake-up pending. Repeated calls while one is pending do nothing.
        /// </summary>
        public void SetUpWakeUp() {
                if(!isInstalled) return;
                if(isSleepping && actionWakeUp == null) {
                        actionWakeUp = DoActionWakeUp();
                        StartCoroutine(actionWakeUp);
                }
        }

        /// <summary>
        /// Clears the handle first, then undoes each step of SetUpSleep: it hides the aura, resumes
        /// the guns and lets the item launchers throw again.
        /// </summary>
        private IEnumerator DoActionWakeUp() {
                yield return new WaitForSeconds(0.5f);
                actionWakeUp = null;
                isSleepping = false;
                if (aura.SleepAura != null) aura.SleepAura.SetActive(false);
                if (GetControlersOfGun() != null) {
                        for (int i = 0; i < GetControlersOfGun().Length; i++)
                                GetControlersOfGun()[i].ResumeShot();
                }
                for (int i = 0; i < itemLaunCher.Count; i++) {
                        itemLaunCher[i].GetComponent<ItemLauncherController>().canThrow = true;
                }
        }

        /// <summary>
        /// Setting this only changes the flag; the aura, guns and launchers keep their current
        /// state, and SetUpSleep and SetUpWakeUp decide what to do based on it.
        /// </summary>
        public bool IsSleepping
        {
                get
                {
                        return isSleepping;
                }

                set
                {
                        isSleepping = value;
                }
        }
}
