using UnityEngine;
using UnityEngine.Playables;

/// <summary>
/// A zombie that walks at the player along -x on its timeline. Its deathBox catching the player plays
/// the kill; once killed it adds its points to the score and drops a knife pickup if a knife is stuck
/// in it; getting past the player to the base hurts the base.
/// </summary>
public class EnemyController : HealthController
{
    [Header("Enemy Stats"), Space(5)]
    [Tooltip("Enemy's Animator")]
    public Animator anim;
    [Tooltip("Walking speed toward the player")]
    public float moveSpeed;
    [HideInInspector]
    public float startMoveSpeed; // The speed it started with, given back when the player continues
    [Tooltip("Points added to the score when killed")]
    public uint points;

    [Header("Colliders"), Space(5)]
    [HideInInspector]
    public Collider[] myCollider; // All of its colliders, found in Awake
    [Tooltip("Trigger that catches the player")]
    public Collider deathBox;

    [Header("Enemy Directors"), Space(5)]
    [Tooltip("Animation of the enemy killing the player")]
    public PlayableDirector killPlayer;
    [Tooltip("Animation of the enemy letting go when the player continues")]
    public PlayableDirector playerSaved;

    [Header("Knife"), Space(5)]
    [Tooltip("Knife pickup dropped when killed with a knife stuck in it")]
    public GameObject knifePickup;

    bool knifeStuck; // A thrown knife sits in the enemy
    bool deathHandled; // Score and death have been dealt with
    GameObject destructionPoint; // The base is behind this point

    void Awake()
    {
        startMoveSpeed = moveSpeed;
        myCollider = GetComponentsInChildren<Collider>();
    }

    void Start()
    {
        destructionPoint = GameObject.Find("DestructionPoint");
    }

    /// <summary>
    /// Walks while alive and hurts the base once past the destruction point; handles its death once.
    /// </summary>
    void Update()
    {
        if (!alive)
        {
            if (!deathHandled)
            {
                Die();
            }
            return;
        }

        transform.position += new Vector3(-moveSpeed * myTime.deltaTime, 0f, 0f);

        if (transform.position.x < destructionPoint.transform.position.x)
        {
            GameManager.instance.BaseHurt();
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Adds the points, turns the colliders off, plays the death, drops the knife and removes the body
    /// </summary>
    void Die()
    {
        deathHandled = true;
        GameManager.instance.IncreaseScore(points);
        foreach (Collider c in myCollider)
        {
            c.enabled = false;
        }
        anim.SetBool("Death_b", true);
        if (knifeStuck)
        {
            Instantiate(knifePickup, transform.position, transform.rotation);
        }
        Destroy(gameObject, 2f);
    }

    /// <summary>
    /// The deathBox is the only trigger on the enemy, so meeting the player here means catching him
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            killPlayer.Play();
        }
    }

    /// <summary>
    /// Marks that a thrown knife sits in the enemy
    /// </summary>
    public void KnifeStuck()
    {
        knifeStuck = true;
    }
}
