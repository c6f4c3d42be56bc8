/*
 * On start, stores a first-run flag in player prefs if it is absent, then loads the Desert level.
 */
using UnityEngine;

public class LoadingScene : MonoBehaviour
{
    public const string FIRST_RUN = "com.belriro.survivorrush.first_run";
    public bl_SceneLoader loader;

    void Start()
    {
        if (!PlayerPrefs.HasKey(FIRST_RUN))
        {
            PlayerPrefs.SetString(FIRST_RUN, "True");
        }

        loader.LoadLevel("Desert");
    }

}
