/*
 * Pet controller that only runs the base Awake; InstallMore adds no effect.
 */
using UnityEngine;

public class Pet003Controler : PetControler {

    void Awake()
    {
        base.Awake();
        
    }

    public void InstallMore()
    {
        
    }
}
