using UnityEngine;
using UnityEngine.Playables;

/// <summary>
/// Small background scenes while in game.
/// </summary>
public class PlaySceneManager : BaseBehaviour
{
    public PlayableDirector baseScene;

	void Start ()
    {
        baseScene = GetComponentInChildren<PlayableDirector>();
	}

    //If player pauses, so does timeline.
    void Update()
    {
        if (GameManager.instance.rClock.paused)
        {
            // Pauses only a playing timeline and resumes only a paused one, so a scene the trigger
            // has not started yet stays idle.
            if(baseScene.state.ToString() == "Playing")
            {
                baseScene.Pause();
            }
        }
        else if (!GameManager.instance.rClock.paused)
        {
            if (baseScene.state.ToString() == "Paused")
            {
                baseScene.Resume();
            }
        }
    }

    //Player enters trigger, scene starts.
    void OnTriggerEnter(Collider other)
    {
        // The scene starts only when the main camera enters.
        if (other.CompareTag("MainCamera"))
        {
            baseScene.Play();
        }
    }

    //Destroys destructible objects that stay in contact.
    void OnCollisionStay(Collision col)
    {
        // Destructible objects are destroyed on any physics step they stay in contact.
        if (col.gameObject.CompareTag("Destructible"))
        {
            Destroy(col.gameObject);
        }
    }
}
