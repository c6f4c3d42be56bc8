/*
 * Whenever this object is left of generationPoint in x, places one randomly chosen cloud prefab at
 * each spawn point, then moves itself 75 units forward in x, so clouds appear in spaced batches.
 */
using UnityEngine;

public class CloudGenerator : MonoBehaviour
{
    [Header("Objects to Spawn")]
    public GameObject[] clouds;

    [Header("Generation Info")]
    public Transform[] spawnPoints;
    public Transform generationPoint;

    private float distanceBetween = 75f;

    private void Update()
    {
        if (transform.position.x < generationPoint.position.x)
        {
            foreach (var cloudPosition in spawnPoints)
            {
                int cloudSelect = Random.Range(0, clouds.Length);
                Instantiate(clouds[cloudSelect], cloudPosition.position, cloudPosition.rotation);
            }
            transform.position += new Vector3(1f, 0f, 0f) * distanceBetween;
        }
    }
}
