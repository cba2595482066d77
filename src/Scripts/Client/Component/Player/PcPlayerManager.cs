using UnityEngine;

public class PcPlayerManager : MonoBehaviour
{
    private GameObject player;
    private PcPlayerControler playerControler;
    private GameObject[] pets;
    private GameObject save_PlayerPrefab;
    private GameObject save_PetInLeftPrefab;
    private GameObject save_PetInRightPrefab;
    private bool isInstalled;
    private static PcPlayerManager ins;

    void Awake()
    {
        ins = this;
        this.Reset();
    }

    public void Reset()
    {
        this.isInstalled = false;
        if (player != null)
            Destroy(player);

        player = null;
        this.playerControler = null;
        if (pets != null)
        {
            for (int i = 0; i < pets.Length; i++)
            {
                Destroy(pets[i]);
                pets[i] = null;
            }
        }
        pets = null;
    }

    public void Install()
    {
        if (isInstalled == false)
        {
            isInstalled = true;
            this.AddBodyPlayer();
            this.AddPets();

            if (GamePlayManager.GetInstance() != null)
            {
                if (GetPlayer() != null)
                    GetControlerOfPlayer().AddBonusFromOther();
                if (GetPets() != null)
                {
                    for (int i = 0; i < GetPets().Length; i++)
                    {
                        if (GetControlerOfPet(i) != null)
                        {
                            GetControlerOfPet(i).AddBonusFromOther();
                        }
                    }
                }
            }
        }

    }

    private void AddBodyPlayer()
    {
        save_PlayerPrefab = null;
        int lvBullet = 1;
        if (PlayerSetting.Instance.currentPcPlayerIndex < PlayerSetting.Instance.pcInfos.Count)
        {
            for (int i = 0; i < DataPlayerList.Instance.listPlayer.Count; i++)
            {
                PcPlayerControler playerController = DataPlayerList.Instance.listPlayer[i];
                if (playerController != null && playerController.idPlayer == PlayerSetting.Instance.pcInfos[PlayerSetting.Instance.currentPcPlayerIndex].id)
                {
                    this.save_PlayerPrefab = DataPlayerList.Instance.listPlayer[i].gameObject;
                    lvBullet = PlayerSetting.Instance.pcInfos[PlayerSetting.Instance.currentPcPlayerIndex].lvBullet;
                    break;
                }
            }
        }
        if (save_PlayerPrefab == null)
        {
            this.save_PlayerPrefab = DataPlayerList.Instance.listPlayer[0].gameObject;
            this.player = (GameObject)Instantiate(DataPlayerList.Instance.listPlayer[0].gameObject, new Vector3(transform.position.x, transform.position.y - 6, transform.position.z), transform.rotation);
        }
        else
        {
            this.player = (GameObject)Instantiate(save_PlayerPrefab, new Vector3(transform.position.x, transform.position.y - 6, transform.position.z), transform.rotation);
        }
        this.player.transform.parent = this.transform;
        this.playerControler = this.player.GetComponent<PcPlayerControler>();
        this.playerControler.Install(lvBullet);
    }

    private void AddPets()
    {
        if (this.player == null) return;

        GameObject slotsContainer = this.player.transform.FindChild("PetSlots").gameObject;
        if (slotsContainer.transform.childCount == PlayerSetting.Instance.maxSlotPet)
        {
            this.pets = new GameObject[PlayerSetting.Instance.maxSlotPet];
            //Pet in left--------------------------------------------------------------
            if (PlayerSetting.Instance.idPetInLeft.Equals(PlayerSetting.PetNotEquiped))
            {
                this.pets[0] = null;
                this.save_PetInLeftPrefab = null;
            }
            else if (slotsContainer.transform.GetChild(0).gameObject != null)
            {
                PetInfo pi = PlayerSetting.Instance.GetPetInfoByID(PlayerSetting.Instance.idPetInLeft);
                if (pi == null)
                {
                    this.pets[0] = null;
                    this.save_PetInLeftPrefab = null;
                }
                else
                {
                    GameObject pet = null;
                    for (int i = 0; i < DataPetList.Instance.listPetController.Count; i++)
                    {
                        PetControler petController = DataPetList.Instance.listPetController[i];
                        if (petController != null && petController.nameOfPet == pi.nameOfPet)
                        {
                            pet = DataPetList.Instance.listPetController[i].gameObject;
                            break;
                        }
                    }
                    if (pet != null)
                    {
                        this.save_PetInLeftPrefab = pet;
                        this.pets[0] = (GameObject)Instantiate(pet, slotsContainer.transform.GetChild(0).transform.position, slotsContainer.transform.GetChild(0).transform.rotation);
                        this.pets[0].GetComponent<PetControler>().Install(pi.level, pi.specialSkill);
                        this.pets[0].GetComponent<PetControler>().SetFollow(slotsContainer.transform.GetChild(0).gameObject);
                        this.pets[0].transform.parent = this.transform;
#if UNITY_EDITOR
                    Debug.Log(this.pets[0].name);
#endif
                    }
                    else
                    {
                        this.pets[0] = null;
                        this.save_PetInLeftPrefab = null;
                    }
                }
            }
            else
            {
                this.pets[0] = null;
                this.save_PetInLeftPrefab = null;
            }

            //Pet in right-------------------------------
            if (PlayerSetting.Instance.idPetInRight.Equals(PlayerSetting.PetNotEquiped))
            {
                this.pets[1] = null;
                this.save_PetInRightPrefab = null;
            }
            else if (slotsContainer.transform.GetChild(1).gameObject != null)
            {
                PetInfo pi = PlayerSetting.Instance.GetPetInfoByID(PlayerSetting.Instance.idPetInRight);
                if (pi == null)
                {
                    this.pets[1] = null;
                    this.save_PetInRightPrefab = null;
                }
                else
                {
                    GameObject pet = null;
                    for (int i = 0; i < DataPetList.Instance.listPetController.Count; i++)
                    {
                        PetControler petController = DataPetList.Instance.listPetController[i];
                        if (petController != null && petController.nameOfPet == pi.nameOfPet)
                        {
                            pet = DataPetList.Instance.listPetController[i].gameObject;
                            break;
                        }
                    }
                    if (pet != null)
                    {
                        this.save_PetInRightPrefab = pet;
                        this.pets[1] = (GameObject)Instantiate(pet, slotsContainer.transform.GetChild(1).transform.position, slotsContainer.transform.GetChild(1).transform.rotation);
                        this.pets[1].GetComponent<PetControler>().Install(pi.level, pi.specialSkill);
                        this.pets[1].GetComponent<PetControler>().SetFollow(slotsContainer.transform.GetChild(1).gameObject);
                        this.pets[1].transform.parent = this.transform;
#if UNITY_EDITOR
                    Debug.Log(this.pets[1].name);
#endif
                    }
                    else
                    {
                        this.pets[1] = null;
                        this.save_PetInRightPrefab = null;
                    }
                }
            }
            else
            {
                this.pets[1] = null;
                this.save_PetInRightPrefab = null;
            }
        }
    }

    public static PcPlayerManager GetInstance()
    {
        return ins;
    }

    public GameObject GetSavePlayerPrefab()
    {
        return this.save_PlayerPrefab;
    }

    public GameObject GetSavePetInLeftPrefab()
    {
        return this.save_PetInLeftPrefab;
    }

    public GameObject GetSavePetInRightPrefab()
    {
        return this.save_PetInRightPrefab;
    }

    public GameObject GetPlayer()
    {
        return this.player;
    }

    public GameObject[] GetPets()
    {
        return this.pets;
    }

    public PetControler GetControlerOfPet(int _index)
    {
        if (pets == null) return null;
        if (pets[_index] == null) return null;
        return this.pets[_index].GetComponent<PetControler>();
    }

    public PcPlayerControler GetControlerOfPlayer()
    {
        if (player == null) return null;
        else
        {
            if (this.playerControler == null)
            {
                this.playerControler = this.player.GetComponent<PcPlayerControler>();
            }
            return this.playerControler;
        }
    }

    public void StartShotAll()
    {
        if (GetPlayer() != null)
        {
            if (GetControlerOfPlayer() != null)
            {
                if (GetControlerOfPlayer().GetGunControler() != null)
                {
                    GetControlerOfPlayer().GetGunControler().SetUpShot(LeanTweenType.linear);
                }
            }
        }
        if (GetPets() != null)
        {
            for (int i = 0; i < GetPets().Length; i++)
            {
                if (GetPets()[i] != null)
                {
                    //Gun
                    if (GetControlerOfPet(i).GetGuns() != null)
                    {
                        for (int j = 0; j < GetControlerOfPet(i).GetGuns().Length; j++)
                        {
                            if (GetControlerOfPet(i).GetControlersOfGun()[j] != null)
                            {
                                GetControlerOfPet(i).GetControlersOfGun()[j].SetUpShot(LeanTweenType.linear);
                            }
                        }
                    }
                    //MissileLauncher
                    if (GetControlerOfPet(i).GetMissileLaunchers() != null)
                    {
                        for (int j = 0; j < GetControlerOfPet(i).GetMissileLaunchers().Length; j++)
                        {
                            if (GetControlerOfPet(i).GetMissileLaunchers()[j] != null)
                            {
                                GetControlerOfPet(i).GetMissileLauncherControler()[j].SetUpFire();
                            }
                        }
                    }
                }
            }
        }
    }

    public void StopShotAll()
    {
        if (GetPlayer() != null)
        {
            if (GetControlerOfPlayer() != null)
            {
                if (GetControlerOfPlayer().GetGunControler() != null)
                {
                    GetControlerOfPlayer().GetGunControler().SetUpStopShot();
                }
            }
        }
        if (GetPets() != null)
        {
            for (int i = 0; i < GetPets().Length; i++)
            {
                if (GetPets()[i] != null)
                {
                    //Gun
                    if (GetControlerOfPet(i).GetGuns() != null)
                    {
                        for (int j = 0; j < GetControlerOfPet(i).GetGuns().Length; j++)
                        {
                            if (GetControlerOfPet(i).GetControlersOfGun()[j] != null)
                            {
                                GetControlerOfPet(i).GetControlersOfGun()[j].SetUpStopShot();
                            }
                        }
                    }
                    //MissileLauncher
                    if (GetControlerOfPet(i).GetMissileLaunchers() != null)
                    {
                        for (int j = 0; j < GetControlerOfPet(i).GetMissileLaunchers().Length; j++)
                        {
                            if (GetControlerOfPet(i).GetMissileLaunchers()[j] != null)
                            {
                                GetControlerOfPet(i).GetMissileLauncherControler()[j].StopFiring();
                            }
                        }
                    }
                }
            }
        }
    }

    public void PauseShotAll()
    {
        if (GetPlayer() != null)
        {
            if (GetControlerOfPlayer() != null)
            {
                if (GetControlerOfPlayer().GetGunControler() != null)
                {
                    GetControlerOfPlayer().GetGunControler().PauseShot();
                }
            }
        }
        if (GetPets() != null)
        {
            for (int i = 0; i < GetPets().Length; i++)
            {
                if (GetPets()[i] != null)
                {
                    //Gun
                    if (GetControlerOfPet(i).GetGuns() != null)
                    {
                        for (int j = 0; j < GetControlerOfPet(i).GetGuns().Length; j++)
                        {
                            if (GetControlerOfPet(i).GetControlersOfGun()[j] != null)
                            {
                                GetControlerOfPet(i).GetControlersOfGun()[j].PauseShot();
                            }
                        }
                    }
                    //MissileLauncher
                    if (GetControlerOfPet(i).GetMissileLaunchers() != null)
                    {
                        for (int j = 0; j < GetControlerOfPet(i).GetMissileLaunchers().Length; j++)
                        {
                            if (GetControlerOfPet(i).GetMissileLaunchers()[j] != null)
                            {
                                GetControlerOfPet(i).GetMissileLauncherControler()[j].PauseFire();
                            }
                        }
                    }
                }
            }
        }
    }

    public void ResumeShotAll()
    {
        if (GetPlayer() != null)
        {
            if (GetControlerOfPlayer() != null)
            {
                if (GetControlerOfPlayer().GetGunControler() != null)
                {
                    GetControlerOfPlayer().GetGunControler().ResumeShot();
                }
            }
        }
        if (GetPets() != null)
        {
            for (int i = 0; i < GetPets().Length; i++)
            {
                if (GetPets()[i] != null)
                {
                    //Gun
                    if (GetControlerOfPet(i).GetGuns() != null)
                    {
                        for (int j = 0; j < GetControlerOfPet(i).GetGuns().Length; j++)
                        {
                            if (GetControlerOfPet(i).GetControlersOfGun()[j] != null)
                            {
                                GetControlerOfPet(i).GetControlersOfGun()[j].ResumeShot();
                            }
                        }
                    }
                    //MissileLauncher
                    if (GetControlerOfPet(i).GetMissileLaunchers() != null)
                    {
                        for (int j = 0; j < GetControlerOfPet(i).GetMissileLaunchers().Length; j++)
                        {
                            if (GetControlerOfPet(i).GetMissileLaunchers()[j] != null)
                            {
                                GetControlerOfPet(i).GetMissileLauncherControler()[j].ResumeFire();
                            }
                        }
                    }
                }
            }
        }
    }

    void OnDestroy()
    {
        ins = null;
    }

    public void SetRangeShot(float rangeShot)
    {
        PcPlayerControler pc = GetControlerOfPlayer();
        pc.GetGunControler().rangeShot = rangeShot;
        PetControler pet1 = GetControlerOfPet(0);
        PetControler pet2 = GetControlerOfPet(1);
        if (pet1 != null)
        {
            GunControler[] guns = pet1.GetControlersOfGun();
            for (int i = 0; i < guns.Length; i++)
                guns[i].rangeShot = rangeShot;
        }
        if (pet2 != null)
        {
            GunControler[] guns = pet2.GetControlersOfGun();
            for (int i = 0; i < guns.Length; i++)
                guns[i].rangeShot = rangeShot;
        }
    }
}
