/*
 * Asset holding one weapon's settings: name, type, damage, reload and shoot delays (1 by default),
 * clip size and an explosives flag.
 */
using UnityEngine;

[System.Serializable]
public class WeaponObject : ScriptableObject
{
    public string weaponName;
    public int weaponType;
    public int damage;
    public float reloadDelay = 1.0f;
    public float shootDelay = 1.0f;
    public uint clipSize;
    public string tapticVib;
    public bool haveExplosives;
}
