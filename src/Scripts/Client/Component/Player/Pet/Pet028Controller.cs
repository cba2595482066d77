/*
 * Pet controller that only runs the base Awake; InstallMore adds no effect.
 */
using UnityEngine;

public class Pet028Controller : PetControler {
    
    public void InstallMore()
    {
     
    }

    void Awake()
    {
        base.Awake();
    }
}
