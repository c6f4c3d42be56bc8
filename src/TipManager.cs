/*
 * Shows tutorial tips one at a time as instances under this object, and marks tips as watched in
 * player prefs on start. DisplayNextTip and DisplayLastTip destroy the current instance, step
 * tipIndex with wraparound and instantiate the new tip. Escape loads the Desert level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Playables;

public class TipManager : MonoBehaviour
{
    public PlayableDirector[] tips;
    int tipIndex;

    public Button nextTip;
    public Button lastTip;

    public Button exitTips;
    public bl_SceneLoader loader;

    void Start ()
    {
        if (!PlayerPrefs.HasKey(GameManager.WATCHED_TIPS))
        {
            PlayerPrefs.SetString(GameManager.WATCHED_TIPS, "Yes");
        }
        DisplayTip();
	}

    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            loader.LoadLevel("Desert");
        }
    }

    void DisplayTip()
    {
        Instantiate(tips[tipIndex], transform);
    }

    public void DisplayNextTip()
    {
        Destroy(transform.GetChild(0).gameObject);
        tipIndex++;
        // Wraps around: with 3 tips, index 3 returns to 0, and stepping back from 0 gives 2.
        if (tipIndex >= tips.Length)
        {
            tipIndex = 0;
        }
        DisplayTip();
    }

    public void DisplayLastTip()
    {
        Destroy(transform.GetChild(0).gameObject);
        tipIndex--;
        if (tipIndex < 0)
        {
            tipIndex = tips.Length - 1;
        }
        DisplayTip();
    }
}
