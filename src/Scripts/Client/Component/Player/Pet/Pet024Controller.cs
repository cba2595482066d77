/*
 * Pet controller that only runs the base Awake; InstallMore adds no effect.
 */
using UnityEngine;

public class Pet024Controller : PetControler
{
    
    public void InstallMore()
    {

    }

    void Awake()
    {
        base.Awake();
    }
}
