/*
 * Each frame, destroys its own object once it is left of, or below, the scene object named
 * DestructionPoint.
 */
using UnityEngine;

public class DestroyOffScreen : MonoBehaviour
{
    GameObject destructionPoint;

    void Start()
    {
        destructionPoint = GameObject.Find("DestructionPoint");
    }

    void Update () {
		if(transform.position.x < destructionPoint.transform.position.x || transform.position.y < destructionPoint.transform.position.y)
        {
            Destroy(gameObject);
        }
	}
}
