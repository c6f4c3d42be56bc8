using UnityEngine;

/// <summary>
/// This class will Spawn Background Elements (such as Atlas, TV) and will do so from in front
/// of the camera, and then move to just behind. It will then spawn another element. The maximum
/// number of elements on scene is based on how big the background element prefabs are, and how
/// close together the generation spawn points are. If the player is at the front of the screen
/// then the generation spawn point should be close to the player, and the opposite if the player
/// is at the back of the screen.
/// </summary>
public class BackgroundElements : BaseBehaviour
{
    [Header("Objects to Spawn")]
    [Space(5)]
    [Tooltip("Array of Background Elements")]
    public GameObject[] bgElements;

    [Space(10)]
    [Header("Generation Info")]
    [Space(5)]
    [Tooltip("Transform ahead of the camera, that stops enemies being spawned too far ahead of the ground")]
    public Transform generationPoint; 
    float distanceBetween; // The distance between the generation and the spawn point
    int bgIndex; // The position in the array for the background element
    int oldBGIndex; // The old position in the array

    void Update()
    {
        // Spawns one element per frame and steps forward until the spawner has moved past the
        // generation point.
        if (transform.position.x < generationPoint.position.x) // If the spawn object is further away than the generation object
        {
            // Both indices start at 0, so with more than one element the first spawn is never
            // index 0. With a single element the loop is skipped and it repeats.
            while(oldBGIndex == bgIndex && bgElements.Length > 1) // Makes sure the same object isn't spawned twice next to each other
            {
                bgIndex = Random.Range(0, bgElements.Length);
            }

            oldBGIndex = bgIndex;
            
            // Spawn the chosen background element
            Instantiate(bgElements[bgIndex], transform.position, transform.rotation);

            // Randomize the distance between the points, and move the spawn point to just behind the camera
            distanceBetween = Random.Range(200F, 400f);
            // The float overload includes both ends, so each step is between 200 and 400 units
            // along x.
            transform.position += new Vector3(distanceBetween, 0f, 0f);
        }
    }
}
