/*
 * Cycles random menu background playables and shows a random tip near the end of each one.
 * CreateScene is a self-restarting coroutine: it instantiates a playable, captures the new child
 * as activePlayable, and waits until 4.8 s before the playable's end. It then starts ShowTip,
 * waits 4 s more, destroys the background and starts itself again. DeleteScene and LastCheck tear
 * down the running background from outside.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

/// <summary>
/// Creates/Deletes main menu background scenes.
/// </summary>
public class MainMenueBackground : BaseBehaviour
{
    public static MainMenueBackground instance;

    public Transform mainCreationPoint;

    public PlayableDirector[] playables;
    public PlayableDirector[] tips;

    public GameObject activePlayable;

    public GameObject gameTips;

    int mmIndex;
    int lastMM;

    int tipIndex;
    int lastTip;

    public bool hasPlayedBefore;

    public bool backgroundPlaying = false;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        gameTips = GameObject.FindGameObjectWithTag("GameTips");
        if (gameTips != null)
        {
            tips = gameTips.GetComponentsInChildren<PlayableDirector>();
        }
        // If no GameTips object is found, tips keeps its inspector value.
        lastTip = tips.Length;

        // Seeding with Length, which is outside the valid index range, lets the first random pick
        // always pass the repeat check.
        lastMM = playables.Length;

        hasPlayedBefore = PlayerPrefs.HasKey(GameManager.WATCHED_TIPS);
    }

    /// <summary>
    /// Destroys any playing background scenes.
    /// </summary>
    public void DeleteScene()
    {
        StopCoroutine("CreateScene");
        if (activePlayable != null)
        {
            Destroy(activePlayable);
        }

        foreach (PlayableDirector tip in tips)
        {
            tip.Stop();
        }
    }

    /// <summary>
    /// Creates a random playable as the main menu background.
    /// </summary>
    /// <returns></returns>
    public IEnumerator CreateScene()
    {
        backgroundPlaying = true;

        do
        {
            // The do-while rejects the previous index, so two backgrounds in a row differ when there
            // are two or more.
            mmIndex = Random.Range(0, playables.Length);
        }
        while (mmIndex == lastMM && playables.Length > 1);

        lastMM = mmIndex;
        Instantiate(playables[mmIndex], mainCreationPoint);

        yield return new WaitForSeconds(.1f);

        activePlayable = transform.GetChild(0).gameObject;

        // Example: a 20 s playable waits 15.2 s here, so with the 0.1 s and 4 s waits the
        // background is destroyed at 19.3 s.
        yield return new WaitForSeconds((float)playables[mmIndex].duration - 4.8f);

        StartCoroutine("ShowTip");

        yield return new WaitForSeconds(4.0f);

        if (activePlayable != null)
        {
            Destroy(activePlayable);
            backgroundPlaying = false;
        }

        // Restarting by name keeps the loop stoppable by StopCoroutine("CreateScene") in
        // DeleteScene.
        StartCoroutine("CreateScene");
    }

    /// <summary>
    /// Checks for the last scene, and destroys.
    /// </summary>
    public void LastCheck()
    {
        // This acts only when a child exists, and it destroys the first child rather than the
        // stored reference.
        if (transform.childCount > 0)
        {
            activePlayable = transform.GetChild(0).gameObject;
            Destroy(activePlayable);

            if (backgroundPlaying)
            {
                backgroundPlaying = false;
            }
        }
    }

    IEnumerator ShowTip()
    {
        // Stopping all tips first ensures only the chosen one plays.
        foreach (PlayableDirector tip in tips)
        {
            tip.Stop();
        }

        do
        {
            tipIndex = Random.Range(0, tips.Length);
        }
        while (tipIndex == lastTip && tips.Length > 1);

        lastTip = tipIndex;

        tips[tipIndex].Play();

        // The tip runs for 5 s, longer than the 4 s CreateScene waits after starting it.
        yield return new WaitForSeconds(5.0f);

        tips[tipIndex].Stop();
    }
}
