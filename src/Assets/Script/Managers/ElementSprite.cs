using System;
using UnityEngine;

// The bullet prefab of each element (GunControler.CurrentBulletPrefab).
[Serializable]
public class ElementSprite
{
    public GameObject normal;
    public GameObject fire;
    public GameObject ice;
    public GameObject lightning;
    public GameObject dark;
}
