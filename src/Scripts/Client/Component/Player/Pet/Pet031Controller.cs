/// <summary>
/// When a player controller exists, InstallMore copies the bullet element of the player's gun onto
/// each gun of this pet. If there is no player controller or the pet has no guns, nothing changes.
/// </summary>
public class Pet031Controller : PetControler
{
    public void InstallMore()
    {
        if ((PcPlayerManager.GetInstance() != null) && PcPlayerManager.GetInstance().GetControlerOfPlayer() != null)
        {
            if (this.GetControlersOfGun() != null)
            {
                for (int i = 0; i < this.GetControlersOfGun().Length; i++)
                {
                    this.GetControlersOfGun()[i].elementOfBullet = PcPlayerManager.GetInstance().GetControlerOfPlayer().GetGunControler().elementOfBullet;
                }
            }
        }
        
    }

    void Awake()
    {
        base.Awake();
    }
}
