using UnityEngine;
using System.Collections;

/// <summary>
/// A civilian running along -x toward the base on its timeline. Shot dead it screams and falls;
/// reaching the base alive it is saved, which counts a save and heals the base.
/// </summary>
public class CivilianRunAway : HealthController
{
    [Header("Civilian Stats"), Space(5)]
    [Tooltip("Running speed toward the base")]
    public float runSpeed;
    [Tooltip("Female civilians scream with the female sound, others with the male one")]
    public bool female;

    GameObject destructionPoint; // The base is behind this point

    void Start()
    {
        destructionPoint = GameObject.Find("DestructionPoint");
    }

    /// <summary>
    /// Runs while alive; past the destruction point it is saved
    /// </summary>
    void Update()
    {
        if (!alive)
        {
            return;
        }

        transform.position += new Vector3(-runSpeed * myTime.deltaTime, 0f, 0f);

        if (transform.position.x < destructionPoint.transform.position.x)
        {
            CharacterList.instance.saves++;
            PlayerPrefs.SetString("CivSaves", CharacterList.instance.saves.ToString());
            GameManager.instance.civilianSavesText.text = CharacterList.instance.saves.ToString();
            GameManager.instance.BaseHeal();
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Run after a hit: if the civilian is dead it screams, falls and is removed after 2 s
    /// </summary>
    public IEnumerator CivDieCo()
    {
        if (!alive)
        {
            if (female)
            {
                AudioManager.instance.FemaleCivSound();
            }
            else
            {
                AudioManager.instance.MaleCivSound();
            }
            foreach (Collider c in GetComponentsInChildren<Collider>())
            {
                c.enabled = false;
            }
            GetComponentInChildren<Animator>().SetBool("Death_b", true);
            yield return myTime.WaitForSeconds(2f);
            Destroy(gameObject);
        }
    }
}
