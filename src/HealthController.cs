/*
 * Tracks a character's hit points and alive flag, applying direct hits plus the delayed or
 * repeated extra damage of special ammo. Every damage path ends in CheckIfDead, which only ever
 * sets alive to false and never back to true.
 */
using UnityEngine;
using System.Collections;

public class HealthController : BaseBehaviour {
    [Header("Health Stats"), Space(5)]
    [Tooltip("Character's Health")]
    public int health;
    [Tooltip("Character's Blood")]
    public GameObject blood;
    [Tooltip("Enemy's Check for secondary effects")]
    public Transform chest;
    [Tooltip("Is Player alive")]
    public bool alive = true;

    /// <summary>
    /// Subtracts first, then spawns blood at the hit point and re-checks death, so the ammo
    /// variants below, which call this first, see the updated alive flag.
    /// </summary>
    public void ReduceHealth(int _damage, Vector3 hitpoint) {
        health -= _damage;
        Instantiate(blood, hitpoint, transform.rotation);
        CheckIfDead();
    }

    public void CheckIfDead() {
        if (health <= 0) {
            alive = false;
        }
    }

    public bool Vaporized() {
        if (!alive) {
            return true;
        }

        return false;
    }

    public void ReduceHealthIncendiary(int _damage, Vector3 _hitpoint, GameObject _effect, int _addDamage) {
        ReduceHealth(_damage, _hitpoint);
        Instantiate(_effect, chest.position, chest.rotation, chest);
        StartCoroutine("ContinuedDamage", _addDamage);
    }

    /// <summary>
    /// Waits one second before each tick and runs at most five ticks, stopping early once dead.
    /// With _damage 3, a target that survives loses 15 more over five seconds.
    /// </summary>
    public IEnumerator ContinuedDamage(int _damage) {
        AudioManager.instance.SecondaryIncendiary();
        int i = 0;
        do {
            yield return myTime.WaitForSeconds(1f);
            health -= _damage;
            CheckIfDead();
            i++;
        } while (i < 5 && alive);
    }

    public void ReduceHealthExplosion(int _damage, Vector3 _hitpoint, GameObject _effect, int _addDamage) {
        ReduceHealth(_damage, _hitpoint);
        Instantiate(_effect, chest.position, chest.rotation, chest);
        StartCoroutine("DelayDamage", _addDamage);
    }

    /// <summary>
    /// Applies its extra damage once, after a 1.5 second wait, instead of spreading it over ticks.
    /// </summary>
    IEnumerator DelayDamage(int _addDamage) {
        yield return myTime.WaitForSeconds(1.5f);
        AudioManager.instance.SecondaryCharge();
        health -= _addDamage;
        CheckIfDead();
    }

    /// <summary>
    /// The effect spawns only when this hit kills. It is placed at the chest but not parented to
    /// it, and the skinned mesh is hidden.
    /// </summary>
    public void ReducedHealthLaser(int _damage, Vector3 _hitpoint, GameObject _effect) {
        ReduceHealth(_damage, _hitpoint);
        if (Vaporized()) {
            Instantiate(_effect, chest.position, chest.rotation);
            AudioManager.instance.SecondaryLaser();
            gameObject.GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
        }
    }
}
