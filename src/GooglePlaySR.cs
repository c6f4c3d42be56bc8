/*
 * Sets up Google Play Games sign-in and leaderboards, and updates the GameManager's settings UI
 * from the sign-in result. Start activates the platform and tries a silent sign-in, SignIn retries
 * with a prompt, and both report to SignInCallback.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

//Handles Google Play Game Services
public class GooglePlaySR : MonoBehaviour
{
    public static GooglePlaySR instance;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        //Initialize PlayGames
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();

        //Enabled Debugging
        PlayGamesPlatform.DebugLogEnabled = true;

        //Initialize configuration
        PlayGamesPlatform.InitializeInstance(config);

        //Activate
        PlayGamesPlatform.Activate();

        // Passing true asks for silent sign-in, so no prompt appears at launch.
        PlayGamesPlatform.Instance.Authenticate(SignInCallback, true);
    }

    public void SignIn()
    {
        Debug.Log("Signing in");
        // Skips when a user is already signed in; false here lets the sign-in prompt appear.
        if(!PlayGamesPlatform.Instance.localUser.authenticated)
            PlayGamesPlatform.Instance.Authenticate(SignInCallback, false);
    }

    public void SignInCallback(bool success)
    {
        if (success)
        {
            GameManager.instance.leaderboardText.text = "Leaderboard";
            // On success an open settings panel is toggled closed; the label switches to
            // Leaderboard either way.
            if (GameManager.instance.settingsOptions.GetBool(GameManager.SETTINGS_OPEN))
            {
                GameManager.instance.settingsOptions.SetBool(GameManager.SETTINGS_OPEN, !GameManager.instance.settingsOptions.GetBool(GameManager.SETTINGS_OPEN));
            }
        }
        else
        {
            GameManager.instance.leaderboardText.text = "Sign In";
        }
    }

    public void ShowLeaderboard()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI();
    }

    public void UploadGoogleScore(int score)
    {
        // The result of the score report is only logged, not retried or shown to the player.
        PlayGamesPlatform.Instance.ReportScore(score, SRGPS.leaderboard_high_score, (bool success) => {
            Debug.Log("Score Update result: " + success);
        });
    }
}
