/*
 * Initialises the ad service on start and, each frame, disables the lives button while the
 * LivesManager reports max lives. ShowAd plays a rewarded video only when one is ready, and
 * HandleAdResult grants one life only for a finished view. OpenIAP and CloseIAP toggle the
 * purchase panel animation and switch swipe selection off or on. BuyIAP maps the selected
 * character's displayed name to a purchase call and then closes the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using ExaGames.Common;

/// <summary>
/// Handles video ads and In-App Purchase UI.
/// </summary>
public class PlayAd : MonoBehaviour {
    private const string androidGameID = "YOUR_ANDROID_GAME_ID";

    [Tooltip("In App Purchase UI, currently only on the character selection scene")]
    public Animator IAPAnim;
    [Tooltip("Button that activates ad for additional life")]
    public Button livesButton;

    private static Dictionary<string, int> sl;

    private void Start()
    {
        // The second argument turns on test mode in the Unity Ads API.
        Advertisement.Initialize(androidGameID, true);
    }

    //Disable life ad button if at max lives.
    private void Update()
    {
        if (livesButton != null)
        {
            // FindObjectOfType runs every frame and expects a LivesManager in the scene.
            if (FindObjectOfType<LivesManager>().HasMaxLives)
            {
                livesButton.interactable = false;
            }
            else
            {
                livesButton.interactable = true;
            }
        }
    }

    /// <summary>
    /// Plays rewarded video ad.
    /// </summary>
    public void ShowAd()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleAdResult;
        // When no ad is ready, nothing is shown and HandleAdResult is not called.
        if (Advertisement.IsReady())
        {
            Advertisement.Show("rewardedVideo", options);
        }
    }

    /// <summary>
    /// Handles the ad result.
    /// </summary>
    /// <param name="result">Result.</param>
    private void HandleAdResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                FindObjectOfType<LivesManager>().GiveOneLife();
                break;
            // Skipped and failed views give no reward.
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }

    /// <summary>
    /// Opens In-App-Purchase menu.
    /// </summary>
    public void OpenIAP()
    {
        IAPAnim.SetBool("IAP_active_b", true);
        // Disabling the swipe reader stops character swiping while the panel is open.
        SelectionScreenMobile.instance.enabled = false;
    }

    /// <summary>
    /// Closes IAP.
    /// </summary>
    public void CloseIAP()
    {
        IAPAnim.SetBool("IAP_active_b", false);
        SelectionScreenMobile.instance.enabled = true;
    }

    /// <summary>
    /// Buy character
    /// </summary>
    public void BuyIAP()
    {
        string n = CharacterSelection.instance.cName.text;
        // The match is on exact display text; any other name buys nothing but still closes the
        // panel.
        switch (n)
        {
            case "The Merc":
                Purchaser.instance.BuyMerc();
                break;
            case "The Commando":
                Purchaser.instance.BuyCommando();
                break;
            case "The Survivor":
                Purchaser.instance.BuySurvivor();
                break;
            case "The Biker":
                Purchaser.instance.BuyBiker();
                break;
            case "The Grunt":
                Purchaser.instance.BuyGrunt();
                break;
            case "The Scout":
                Purchaser.instance.BuyScout();
                break;
            case "The Hunter":
                Purchaser.instance.BuyHunter();
                break;
            default:
                break;
        }
        CloseIAP();
    }
}
