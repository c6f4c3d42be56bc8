/*
 * Spawns ground pieces ahead as the generator moves: each frame it is behind the generation point,
 * it steps right by distanceBetween and places a randomly chosen piece there.
 */
using UnityEngine;

public class GroundGenerator : MonoBehaviour {

    public GameObject[] theGround;
    public Transform generationPoint;
    public float distanceBetween;
    private int oldGroundIndex;
    private int groundIndex;

    // Update is called once per frame
    void Update()
    {
        if (transform.position.x < generationPoint.position.x)
        {
            transform.position += Vector3.right * distanceBetween;
            // Rerolls until the pick differs from the last; the length check stops an endless loop
            // with a single piece.
            while (oldGroundIndex == groundIndex && theGround.Length > 1)
            {
                groundIndex = Random.Range(0, theGround.Length);
            }
            oldGroundIndex = groundIndex;
            Instantiate(theGround[groundIndex], transform.position, transform.rotation);
        }

    }
}
