using UnityEngine;

/// <summary>
/// This class will move the camera so that it stays with the player, it extends to base behaviour,
/// so can be turned on / off with the other scripts and has access to common functions.
/// </summary>
public class CameraMovement : BaseBehaviour
{
    public PlayerController thePlayer; // Reference to the Player Gameobject

    Vector3 playerLastPosition; // Last position of the player
    float distanceToMove; // The distance to move the camera

    void Start()
    {
        thePlayer = FindObjectOfType<PlayerController>(); // Finds the Player Controller script from any instance
        playerLastPosition = thePlayer.transform.position; // Find the position in world space
    }

    /// <summary>
    /// Moves the camera along the x axis by the distance the player moved since the last frame
    /// </summary>
    void Update()
    {
        // Only the player's x movement is followed. For example, a move from 10 to 12.5 shifts the
        // camera 2.5 while its y and z stay the same.
        distanceToMove = thePlayer.transform.position.x - playerLastPosition.x;
        // Move the camera by setting the position
        transform.position = new Vector3(transform.position.x + distanceToMove, transform.position.y, transform.position.z);
        // Updated every frame so that each delta covers one frame only.
        playerLastPosition = thePlayer.gameObject.transform.position;
    }
}
