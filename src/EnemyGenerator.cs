/*
 * Spawns a stream of enemies, civilians and ammo pickups ahead of the player by stepping its own
 * transform forward in x. Each frame it first checks whether it has passed the wave distance,
 * which tightens spawn spacing and widens the enemy pool. Then, if it is still behind
 * generationPoint, it places one object at a random lane spawn point and jumps a random distance
 * ahead. The ammoDropped flag and the AmmoDump coroutine share state, so after each ammo pickup no
 * other can spawn until the 60-second wait ends.
 */
using System.Collections;
using UnityEngine;

public class EnemyGenerator : BaseBehaviour
{
    [Header("Objects to Spawn")]
    [Tooltip("Enemies to be spawned")]
    public GameObject[] theEnemy;
    [Tooltip("Civilians to be spwaned")]
    public GameObject[] civies;
    [Tooltip("Ammo Pickup")]
    public GameObject pickupAmmo;

    [Space(5f)]
    [Header("Generation Info")]
    [Tooltip("Array of spawn points to spawn enemies in one of three lanes")]
    public Transform[] spawnPoint;
    [Tooltip("Transform ahead of the camera, that stops enemies being spawned too far ahead of the ground")]
    public Transform generationPoint;

    [Space(5f)]
    [Tooltip("Minimum distance that enemy will be spawned, reduced as character goes farther into level")]
    public float minDistance;
    [Tooltip("Maximum distance that enemy will be spawned, reduced as character goes farther into level")]
    public float maxDistance;
    /// <summary>
    /// The floors are checked before each shrink, so a distance can end just under them:
    /// minDistance 5.5 becomes 4.95 and then stops shrinking.
    /// </summary>
    private float minDistanceMinimum = 5f;
    private float maxDistanceMinimum = 10f;

    [Space(5f)]
    [Tooltip("Distance needed for min and max spawn distance to reduce by 10%")]
    public int waveIncreaseDistance;
    // Current wave number
    public int wave = 1;
    // Holds the select index of enemies to be spawned by which wave number its on
    public int maxIndex = 2;

    /// <summary>
    /// Counts enemies since the last civilian. It starts at 1, so a civilian becomes possible only
    /// after 19 enemies.
    /// </summary>
    private int enemyCount = 1;
    
    // Current distance between coming enemies
    private float distanceBetween;
    // Whether ammo has just dropped
    private bool ammoDropped;
    // Reference to player controller
    PlayerController thePlayer;

    private void Start()
    {
        thePlayer = FindObjectOfType<PlayerController>();
    }

    void Update()
    {
        if (transform.position.x > waveIncreaseDistance)
        {
            if (minDistance > minDistanceMinimum)
            {
                minDistance *= 0.9f;
            }
            if (maxDistance > maxDistanceMinimum)
            {
                maxDistance *= 0.85f;
            }
            // Adds 125% of the current threshold, so the next wave begins at 2.25 times the
            // distance: 100 becomes 225, then 506.
            waveIncreaseDistance += (int)(waveIncreaseDistance * 1.25f);
            GamePlayAnalytics.instance.NextWave("Wave_" + wave.ToString(), PlayerPrefs.GetString(GameManager.CURRENT_PLAYER));
            wave++;
            // Wave 2 allows enemy indices 0 to 3; Random.Range leaves out maxIndex itself, so the
            // cap is the array's length and the last enemy can be picked.
            if (wave * 2 < theEnemy.Length)
            {
                maxIndex = wave * 2;
            }
            else
            {
                maxIndex = theEnemy.Length;
            }
        }
        if (transform.position.x < generationPoint.position.x)
        {
            distanceBetween = Random.Range(minDistance, maxDistance);
            // Set the next ground position
            transform.position += new Vector3(1f, 0f, 0f) * distanceBetween;

            // An ammo pickup takes the place of an enemy at this step. The flag blocks more
            // pickups until AmmoDump clears it.
            if (ammoDropped == false && thePlayer.needsBullets)
            {
                ammoDropped = true;
                StartCoroutine("AmmoDump");
                CreateObject(pickupAmmo);
            }
            else
            {
                // After the 19-enemy gap, each spawn has about a 5% chance to be a civilian, which
                // restarts the count.
                if (Random.Range(0f, 1f) > .95f && enemyCount > 19)
                {
                    enemyCount = 1;
                    int civySelect = Random.Range(0, civies.Length);
                    CreateObject(civies[civySelect]);
                }
                else
                {
                    enemyCount++;
                    // Get an enemy to be created
                    int enemySelect = Random.Range(0, maxIndex);
                    CreateObject(theEnemy[enemySelect]);
                }
            }
        }
    }

    /// <summary>
    /// Started by name from Update. It waits 60 seconds through myTime before allowing another ammo
    /// pickup.
    /// </summary>
    IEnumerator AmmoDump()
    {
        yield return myTime.WaitForSeconds(60f);

        ammoDropped = false;
    }

    private void CreateObject(GameObject _createThis)
    {
        // Picks one of the lane spawn points at random. The int Random.Range excludes
        // spawnPoint.Length, so every index is valid.
        int spawnSelect = Random.Range(0, spawnPoint.Length);
        Instantiate(_createThis, spawnPoint[spawnSelect].position, spawnPoint[spawnSelect].rotation);
    }
}
