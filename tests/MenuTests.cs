/*
 * Drives the Desert scene's main menu through player commands and checks what it shows and saves:
 * scores, coins, lives, backgrounds and tips, the daily reward, the out-of-lives pop-up, settings,
 * sign-in and sharing. Each test opens the scene through GameTest.Open, so the prefs start empty
 * and the random seed is fixed. Relaunch keeps the prefs, which lets a test check what survives a
 * new launch. The helpers read the audio mixer, name the single background child and measure the
 * coins that one daily-reward check grants. The lives keys are written directly to force the
 * out-of-lives state.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Pref keys under which the lives system keeps its count and the time of the next life; the
    /// tests write them directly to force a state.
    /// </summary>
    const string Lives = "ExaGames.Common.Lives";
    const string NextLifeTime = "ExaGames.Common.NextLifeTime";

    /// <summary>
    /// Reads a mixer parameter and fails the test when the mixer holds no value for it; the tests
    /// expect 0 for a sound that is on and -80 for one switched off.
    /// </summary>
    static float Volume(string parameter)
    {
        Assert.True(GameManager.instance.mixer.GetFloat(parameter, out float volume), parameter + " is not set");
        return volume;
    }

    /// <summary>
    /// Fails unless the menu holds exactly one background child, so a swap caught half-way shows up
    /// as a failure instead of a wrong name.
    /// </summary>
    static string Background()
    {
        Transform background = MainMenueBackground.instance.transform;
        Assert.Equal(1, background.childCount);
        return background.GetChild(0).gameObject.name;
    }

    /// <summary>
    /// The coins that a daily-reward check gives when the reward was due that many hours ago after that many days.
    /// </summary>
    static int Claim(double hoursSinceDue, int daysPlayed)
    {
        // Backdates the due time by hoursSinceDue, so a negative value puts it in the future and
        // the reward is not yet due. The coins granted are the change in COINS_COLLECTED across
        // GetTimes(false).
        PlayerPrefs.SetString(DailyRewardManager.NEXT_OPEN, DateTime.Now.AddHours(-hoursSinceDue).ToString());
        PlayerPrefs.SetInt(DailyRewardManager.DAYS_PLAYED, daysPlayed);
        int before = PlayerPrefs.GetInt(DailyRewardManager.COINS_COLLECTED);
        DailyRewardManager.instance.GetTimes(false);
        return PlayerPrefs.GetInt(DailyRewardManager.COINS_COLLECTED) - before;
    }

    [Fact]
    public void MainMenuShowsScoresCoinsLivesTheNewCharacterNoticeAndBackgroundsWithTips()
    {
        // A first open logs no new-character notice, but after the scores are set and the game
        // relaunched with the prefs kept, the notice is logged.
        Open("Desert");
        Assert.DoesNotContain("New character", Logged("show"));
        PlayerPrefs.SetString(GameManager.HIGH_SCORE, "42");
        PlayerPrefs.SetString("CivSaves", "25");
        Relaunch("Desert");

        Assert.Equal("Hi Score: 42", TextOf("highScoreText"));
        Assert.Equal("25", TextOf("civilianSavesText"));
        Assert.Equal("1", TextOf("coinAmount"));
        Assert.Equal("5", TextOf("currentLives"));
        string first = Background();
        string shown = Logged("show");
        Assert.Contains("charNotifictaionText: New character", shown);
        Assert.Contains("playing: " + first, shown);
        // After 8 s exactly one of the three tip timelines is playing. 4 s later the background
        // has changed and the new one is logged as playing.
        Play("wait 8");
        Assert.Single(new[] { "Tip1", "Tip2", "Tip3" }, tip => Find<PlayableDirector>(tip).state == PlayState.Playing);
        Assert.Matches("playing: Tip[123]", Logged("show"));
        Play("wait 4");
        Assert.NotEqual(first, Background());
        Assert.Contains("playing: " + Background(), Logged("show"));
    }

    [Fact]
    public void DailyRewardPanelLocksPlayUntilOkThenShowsTheFirstDaysCoin()
    {
        Open("Desert");

        // A first open shows day 1 on the reward animator and keeps JustPlay disabled until
        // CloseWindow is pressed; the coin text reads 1 before and after.
        Assert.Equal(1, Find<Animator>("dailyAnim").GetInteger("Day"));
        Assert.False(Find<Button>("JustPlay").IsInteractable());
        Play("press CloseWindow");
        Assert.Equal("1", TextOf("coinAmount"));
        Assert.True(Find<Button>("JustPlay").IsInteractable());

        // Escape on the menu, followed by 0.2 s, leaves the background count the same or one
        // higher, which allows for a swap in progress.
        int backgrounds = MainMenueBackground.instance.transform.childCount;
        Play("key Escape 0.3", "wait 0.2");
        Assert.InRange(MainMenueBackground.instance.transform.childCount, backgrounds, backgrounds + 1);
    }

    [Fact]
    public void LivesAreSpentAfterTheCountdownRunOutShowThePopUpAndComeBackByTimeOrAd()
    {
        Open("Desert");
        // JustPlay starts a countdown. At 2.3 s no life has been spent yet; by 2.6 s the count has
        // gone from 5 to 4. GetInt defaults to 5 because the key may not have been written yet.
        Play("press CloseWindow", "press JustPlay", "wait 2.3");
        Assert.Equal(5, PlayerPrefs.GetInt(Lives, 5));
        Play("wait 0.3");
        Assert.Equal(4, PlayerPrefs.GetInt(Lives, 5));

        // With 0 lives and the next life 100 s away, restarting to the menu and pressing JustPlay
        // opens the pop-up. Its text starts with "01:" because 100 s is 1 min 40 s.
        PlayerPrefs.SetInt(Lives, 0);
        PlayerPrefs.SetString(NextLifeTime, DateTime.Now.AddSeconds(100).ToString());
        Play("press PauseGame", "press RestartScene(false)", "press JustPlay");
        Assert.True(Find<Animator>("livesAreEmptyPopUp").GetBool("IAP_active_b"));
        Assert.StartsWith("Out of Lives\n01:", TextOf("popupText"));
        Assert.EndsWith(" til next life", TextOf("popupText"));
        Assert.Equal("0", TextOf("currentLives"));
        // An ad gives one life. Backdating the next-life time by a second then lets the timer add
        // another within 0.1 s, so 0 becomes 1 and then 2.
        Play("press ShowAd");
        Assert.Equal("1", TextOf("currentLives"));
        PlayerPrefs.SetString(NextLifeTime, DateTime.Now.AddSeconds(-1).ToString());
        Play("wait 0.1");
        Assert.Equal("2", TextOf("currentLives"));
    }

    [Fact]
    public void SettingsOpenAndCloseWithEscapeAndTurnMusicAndSoundOff()
    {
        Open("Desert");
        Play("press CloseWindow", "press SettingsOpen");
        Animator settings = Find<Animator>("settingsOptions");
        Assert.True(settings.GetBool("OpenSettings_b"));
        // Both volumes start at 0. Music and SoundFX each set a pref key and drop their parameter
        // to -80. Escape closes the settings, even when the armory was opened first and the
        // settings over it; the armory stays open.
        Assert.Equal(0, Volume("musicVol"));
        Assert.Equal(0, Volume("sfxVol"));

        Play("press Music", "press SoundFX");
        Assert.True(PlayerPrefs.HasKey("MusicOff"));
        Assert.True(PlayerPrefs.HasKey("sfxOFF"));
        Assert.Equal(-80, Volume("musicVol"));
        Assert.Equal(-80, Volume("sfxVol"));
        Play("key Escape");
        Assert.False(settings.GetBool("OpenSettings_b"));
        Play("press OpenArmory", "press SettingsOpen", "key Escape 0.2");
        Assert.False(settings.GetBool("OpenSettings_b"));
        Assert.True(Find<Animator>("armoryAnim").GetBool("Open"));

        // After a relaunch, the kept MusicOff key brings the -80 music volume back.
        Relaunch("Desert");
        Assert.Equal(-80, Volume("musicVol"));
    }

    [Fact]
    public void GooglePlaySignsInFromSettingsShowsTheLeaderboardAndGetsANewHighScore()
    {
        Open("Desert");
        Play("press CloseWindow");
        // The leaderboard button reads Sign In until its first press signs in; after that, both
        // ShowGameCenter and ShowLeaderboards log the leaderboard.
        Assert.Equal("Sign In", TextOf("leaderboardText"));
        Play("press ShowGameCenter");
        Assert.Equal("Leaderboard", TextOf("leaderboardText"));
        Assert.Contains("Leaderboard shown", Logged("press ShowGameCenter"));
        Assert.Contains("Leaderboard shown", Logged("press ShowLeaderboards"));

        // A run made of the countdown, one lane up, three shots and 30 s of waiting scores 10.
        // That becomes a new high score and is reported, and after a restart the leaderboard lists
        // it.
        string game = Logged("press JustPlay", "wait 3", "key UpArrow", "wait 0.5", "key S", "wait 0.5", "key S", "wait 0.5", "key S", "wait 30");
        Assert.Equal("New High Score: 10", TextOf("levelScore"));
        Assert.Contains("Score Update result: True", game);
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: 10", Logged("press RestartScene(false)", "wait 0.1", "press ShowLeaderboards"));
    }

    [Fact]
    public void ShareMenuOpensFromSettingsAndItsButtonsOpenTheirAddresses()
    {
        Open("Desert");
        // Opening the share menu from the settings closes the settings. Each of the four buttons
        // goes through Application.OpenURL, which logs its address, so the log holds all four.
        Play("press CloseWindow", "press SettingsOpen", "press ShareMenuOptions(true)");
        Assert.True(Find<Animator>("shareMenu").GetBool("isActive_b"));
        Assert.False(Find<Animator>("settingsOptions").GetBool("OpenSettings_b"));

        string log = Logged("press SocialFaceBook", "press SocialTwitter", "press SocialInstagram", "press RateUs");
        Assert.Contains("OpenURL: https://www.facebook.com/daltario/", log);
        Assert.Contains("OpenURL: https://twitter.com/daltaRio", log);
        Assert.Contains("OpenURL: https://www.instagram.com/belriro/", log);
        Assert.Contains("OpenURL: market://details?id=com.BelriRo.SurvivorsRush", log);
        Play("press ShareMenuOptions(false)");
        Assert.False(Find<Animator>("shareMenu").GetBool("isActive_b"));
    }

    [Fact]
    public void DailyRewardCountsDaysUpToFiveAndStartsAgainAfterAMissedDay()
    {
        Open("Desert");
        Play("press CloseWindow");

        // A reward due 30 h ago on day 1 gives 2 coins, moves to day 2 and sets the next opening
        // about a day ahead. Due 1 h ago on day 5 gives 5 coins. Not yet due (-1 h) gives nothing.
        // 49 h late counts as a missed day: it restarts at day 1 and gives 1 coin.
        Assert.Equal(2, Claim(30, 1));
        Assert.Equal(2, PlayerPrefs.GetInt(DailyRewardManager.DAYS_PLAYED));
        Assert.True(DateTime.Parse(PlayerPrefs.GetString(DailyRewardManager.NEXT_OPEN)) > DateTime.Now.AddHours(23.5));
        Assert.Equal(5, Claim(1, 5));
        Assert.Equal(0, Claim(-1, 3));
        Assert.Equal(1, Claim(49, 4));
        Assert.Equal(1, PlayerPrefs.GetInt(DailyRewardManager.DAYS_PLAYED));
        Assert.True(DateTime.Parse(PlayerPrefs.GetString(DailyRewardManager.NEXT_OPEN)) > DateTime.Now.AddHours(23.5));
    }

    [Fact]
    public void MusicAndSoundFlipBackOnASecondPressAndStayAsThePrefsSayAfterAReload()
    {
        Open("Desert");
        // A second Music press removes MusicOff and restores 0. Loading Desert again through the
        // engine, without a reset, keeps both settings, and one more SoundFX press turns the sound
        // back on.
        Play("press CloseWindow", "press Music", "press Music", "press SoundFX");
        Assert.False(PlayerPrefs.HasKey("MusicOff"));
        Assert.Equal(0, Volume("musicVol"));
        Assert.Equal(-80, Volume("sfxVol"));

        Engine.LoadScene("Desert");
        Engine.Step();
        Assert.Equal(0, Volume("musicVol"));
        Play("press SoundFX");
        Assert.False(PlayerPrefs.HasKey("sfxOFF"));
        Assert.Equal(0, Volume("sfxVol"));
    }
}
