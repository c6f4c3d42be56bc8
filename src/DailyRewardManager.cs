using UnityEngine;
using UnityEngine.UI;
using System;

public class DailyRewardManager : MonoBehaviour
{
    public static DailyRewardManager instance;

    public Animator dailyAnim;
    public Button okButton;
    public Button startButton;
    public Button charButton;

    public const string NEXT_OPEN = "com.belriro.survivorsrush.daily_reward";
    public const string DAYS_PLAYED = "com.belriro.survivorsrush.days_played";
    public const string COINS_COLLECTED = "com.belriro.survivorsrush.coins_collected";
    public const string THREE_DAYS = "com.belriro.survivorrush.three_days";

    public int dailyCoins;
    public int currentDay = 1; // Current day in sequence
    private int rewardTime =  24; // Hours after which the reward may be claimed
    public bool newDay;

    public DateTime timeOpened = new DateTime();
    public DateTime nextRewardTime = new DateTime();

    private void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            Debug.Log("Deleted Daily Keys");
            PlayerPrefs.DeleteKey(NEXT_OPEN);
            PlayerPrefs.DeleteKey(DAYS_PLAYED);
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            CloseWindow();
        }
    }

    public void GetTimes(bool callBackground)
    {
        timeOpened = System.DateTime.Now; // Get the time that daily rewards opened

        // If daily rewards has never been entered
        if (!PlayerPrefs.HasKey(NEXT_OPEN))
        {
            // First visit saves the inspector coin value before SetTimer adds the day-one reward
            // to it.
            PlayerPrefs.SetInt(COINS_COLLECTED, dailyCoins);
            SetTimer(System.DateTime.Now); // Set the timer to award player reward in 24 hours
        }
        // If daily rewards has been entered before
        else
        {
            dailyCoins = PlayerPrefs.GetInt(COINS_COLLECTED);
            nextRewardTime = System.DateTime.Parse(PlayerPrefs.GetString(NEXT_OPEN)); // get the time the reward is ready
            var timeSinceReward = timeOpened - nextRewardTime; // Find the time since the reward was ready
            // The reward window runs from nextRewardTime to 48 hours after it; a positive
            // timeMissed means the player skipped a whole day.
            var timeMissed = timeOpened - nextRewardTime.AddHours(rewardTime *2); // Find time since the reward was ready plus the reward time

            // If the next reward is within 48 hours (rewardTime * 2), then give next reward
            if (timeSinceReward.Ticks >= 0f && timeMissed.Ticks <= 0f)
            {
                Debug.Log("New Reward");
                // Coins per claim equal the day number, capped at five: days 1 to 5 pay 1, 2, 3,
                // 4, 5, and every later day pays 5.
                if (PlayerPrefs.GetInt(DAYS_PLAYED) < 5)
                {
                    currentDay = PlayerPrefs.GetInt(DAYS_PLAYED) + 1;
                }
                else { currentDay = 5; }
                SetTimer(System.DateTime.Now); // Set the timer to award reward in 24 hours
            }
            // If the reward timer missed 48 hours, start back at day one
            else if (timeMissed.Ticks > 0f)
            {
                currentDay = 1;
                SetTimer(System.DateTime.Now); // Set the timer to award reward in 24 hours
            }
            else if (callBackground && !MainMenueBackground.instance.backgroundPlaying)
            {
                Debug.Log("MMB from Daily Rewards");
                MainMenueBackground.instance.StartCoroutine("CreateScene");
            }
        }
    }

    public void GetCoinCount()
    {
        Debug.Log("GetCoinCount Called");
        if (PlayerPrefs.HasKey(COINS_COLLECTED))
        {
            dailyCoins = PlayerPrefs.GetInt(COINS_COLLECTED);
        }
    }

    /// <summary>
    /// Stores the next claim time as now plus 24 hours, saves the streak day, locks the menu
    /// buttons, shows the reward panel and adds currentDay coins to the saved total.
    /// </summary>
    void SetTimer(DateTime _time)
    {
        // Set new time in play prefs to be rewarded
        PlayerPrefs.SetString(NEXT_OPEN, _time.AddHours(rewardTime).ToString());
        PlayerPrefs.SetInt(DAYS_PLAYED, currentDay);

        // Disable Start and Character buttons
        startButton.interactable = false;
        charButton.interactable = false;

        if (MainMenueBackground.instance.activePlayable != null)
        {
            MainMenueBackground.instance.DeleteScene();
        }

        // Trigger open animation, and update player coins
        dailyAnim.SetInteger("Day", currentDay);
        dailyAnim.SetTrigger("Open");
        dailyCoins += currentDay;
        PlayerPrefs.SetInt(COINS_COLLECTED, dailyCoins);
    }

    /// <summary>
    /// Refreshes every coin label from the saved total, then unlocks the buttons that SetTimer
    /// disabled.
    /// </summary>
    public void CloseWindow()
    {
        foreach(Text coinSet in GameManager.instance.coinAmount)
        {
            coinSet.text = PlayerPrefs.GetInt(COINS_COLLECTED).ToString();
        }

        // Trigger close animation
        dailyAnim.SetTrigger("Close");
        MainMenueBackground.instance.StartCoroutine("CreateScene");

        // Enable Start and Character buttons
        startButton.interactable = true;
        charButton.interactable = true;
    }

    /// <summary>
    /// No lower bound is applied here, so callers decide whether the player can afford the cost.
    /// </summary>
    public void SubtractCoins(int _cost)
    {
        dailyCoins -= _cost;
        PlayerPrefs.SetInt(COINS_COLLECTED, dailyCoins);
        foreach (Text coinSet in GameManager.instance.coinAmount)
        {
            coinSet.text = PlayerPrefs.GetInt(COINS_COLLECTED).ToString();
        }
    }
}
