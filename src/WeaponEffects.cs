using UnityEngine;

//Create and attach effects to weapons.
[System.Serializable]
public class WeaponEffects : ScriptableObject
{
    /// <summary>
    /// ScriptableObject asset that holds data only and has no behaviour.
    /// </summary>
    public string effectName;
    public GameObject effect;
    public int additionalDamage;
}
