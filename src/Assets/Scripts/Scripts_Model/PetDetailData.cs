/*
 * Serializable descriptor records that attach a display name and a description to game enums:
 * pets, bullet shot types, bullet elements, special skills and species. The fields are public, so
 * Unity serializes them and they can be edited in the inspector. SpecialSkillDetail also carries a
 * minimum and a maximum bonus.
 */
using UnityEngine;

[System.Serializable]
public class PetDetail
{
    /// <summary>
    /// Besides its text, a pet record links the pet's name enum to its species, shot type and
    /// bullet element.
    /// </summary>
    [SerializeField] public NameOfPet nameOfPet;
    [SerializeField] public TypeOfPet type;
    [SerializeField] public BulletShotType bulletShotType;
    [SerializeField] public BulletElement bulletElement;
    [SerializeField] public string name;
    [SerializeField] public string description;

    public PetDetail ()
    {
    }
}

[System.Serializable]
public class BulletShotTypeDetail
{
    [SerializeField] public BulletShotType type;
    [SerializeField] public string name;
    [SerializeField] public string description;

    public BulletShotTypeDetail ()
    {
    }

}
[System.Serializable]
public class BulletElementDetail
{
    [SerializeField] public BulletElement type;
    [SerializeField] public string name;
    [SerializeField] public string description;

    public BulletElementDetail ()
    {
    }
}

[System.Serializable]
public class SpecialSkillDetail
{
    [SerializeField] public SpecialSkillType type;
    [SerializeField] public string name;
    [SerializeField] public string description;
    [SerializeField] public float minBonus;
    [SerializeField] public float maxBonus;

    public SpecialSkillDetail ()
    {
    }
}

[System.Serializable]
public class SpeciesDetail
{
    [SerializeField] public TypeOfPet type;
    [SerializeField] public string name;
    [SerializeField] public string description;

    public SpeciesDetail ()
    {
    }
}
