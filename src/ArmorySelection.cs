using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The parent class in charge of Armory Selection, activating Weapon Upgrades.
/// </summary>
public class ArmorySelection : MonoBehaviour
{
    public List<ArmoryItems> armoryAmmo = new List<ArmoryItems>(); // A list of Armory Weapon Upgrades

    private bool activeAmmo; // is an Ammo upgrade active

    /// <summary>
    /// Shared by the "Normal" and upgrade paths. The first click while any upgrade is active only
    /// shows a warning and returns. The next click, on any item, goes through and clears the flag.
    /// </summary>
    private bool warningInfoDisplayed; // Has the infoText been displayed

    /// <summary>
    /// Reassigned on every Awake, so the most recently woken instance is the one referenced.
    /// </summary>
    public static ArmorySelection instance; // Static reference for class

    /// <summary>
    /// Holds the Name of the active ArmoryItems entry as a string. The key being present is what
    /// marks an upgrade as active.
    /// </summary>
    public const string UPGRADED_AMMO = "com.belriro.survivorrush.upgraded_ammo"; // int value that determines which upgraded ammo type is active
    /// <summary>
    /// Written with DateTime.ToString() and read back with DateTime.Parse, both using the current
    /// culture.
    /// </summary>
    public const string DEACTIVE_TIME = "com.belriro.survivorrush.deactive_time"; // What time ammo upgrade will become deactive

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Checks to see if any ammo upgrade is active, is so activate it
    /// </summary>
    public void CheckifActive()
    {
        // DEACTIVE_TIME is always written alongside UPGRADED_AMMO. DateTime.Parse throws if that
        // key is missing or can't be parsed.
        if (PlayerPrefs.HasKey(UPGRADED_AMMO))
        {
            activeAmmo = true;
            GameManager.instance.selectedAmmo = PlayerPrefs.GetString(UPGRADED_AMMO);
            GameManager.instance.RunAmmoSwitch();

            // If no item's Name matches the saved value, activeAmmo stays true but no item becomes
            // Active.
            foreach (ArmoryItems item in armoryAmmo)
            {
                if (item.Name == PlayerPrefs.GetString(UPGRADED_AMMO))
                {
                    item.AmmoState(activeAmmo);
                    item.SetStartTime(System.DateTime.Parse(PlayerPrefs.GetString(DEACTIVE_TIME)));
                }
            }
        }
    }

    /// <summary>
    /// LateUpdate to make sure this gets run last
    /// </summary>
    void LateUpdate()
    {
        if (activeAmmo)
        {
            // Checks to see if there is an active ammo upgrade
            foreach (ArmoryItems item in armoryAmmo)
            {
                if (item.Active)
                {
                    // Gets the time remaining on upgraded weapon that is active
                    string timeRemaining = item.GetTimeRemaining();
                    // An empty string from GetTimeRemaining is treated as the upgrade having
                    // expired.
                    if (timeRemaining != string.Empty)
                    {
                        item.Counter.text = timeRemaining;
                        item.BackgroundImage.fillAmount = item.GetPercentLeft();
                    }
                    else
                    {
                        // Default ammo type for null time remaining
                        GameManager.instance.currentAmmo = GameManager.AmmoType.Normal;
                        activeAmmo = false;
                        item.Counter.text = item.CostInfo;
                        item.BackgroundImage.fillAmount = 0.0f;
                        item.AmmoState(activeAmmo);
                        // Both keys are removed so CheckifActive does not reactivate the expired
                        // upgrade on the next start.
                        PlayerPrefs.DeleteKey(UPGRADED_AMMO);
                        PlayerPrefs.DeleteKey(DEACTIVE_TIME);
                    }
                }
            }
        }
    }
    /// <summary>
    /// This is run by armory buttons (except normal) in the Armory screen
    /// </summary>
    /// <param name="item">Name of the item trying to activate</param>
    public void SelectedAmmo(string item)
    {
        // The Normal path costs nothing and writes nothing to PlayerPrefs.
        if (item == "Normal")
        {
            // With no upgrade active, the warning is skipped and the flag stays false.
            if (!warningInfoDisplayed)
            {
                foreach (ArmoryItems weapon in armoryAmmo)
                {
                    if (weapon.Active)
                    {
                        GameManager.instance.ammoInfoText.text = "Warning!\nSelecting will make " + weapon.Name + " inactive.";
                        warningInfoDisplayed = true;
                        return;
                    }
                }
            }
            else
            {
                foreach (ArmoryItems weapon in armoryAmmo)
                {
                    if (weapon.Active)
                    {
                        weapon.AmmoState(false);
                        weapon.Counter.text = weapon.CostInfo;
                        weapon.BackgroundImage.fillAmount = 0.0f;
                    }
                }
                warningInfoDisplayed = false;
            }
            // switch to the normal bullet, set active to false for any upgraded bullet
            GameManager.instance.OpenAmmoInfoText();
        }
        else
        {
            foreach (ArmoryItems ammoItem in armoryAmmo)
            {
                if (ammoItem.Name == item)
                {
                    // check to see if you have the coins to upgrade your weapon
                    if (ammoItem.Cost > DailyRewardManager.instance.dailyCoins)
                    {
                        GameManager.instance.ammoInfoText.text = "Get More Coins";
                        return;
                    }
                    else
                    {
                        // Returning here on the first click means no coins are taken until the
                        // warning has been confirmed.
                        if (!warningInfoDisplayed)
                        {
                            // check all the upgraded weapons, to see which is selected, continue after
                            // upgrade weapon info is displayed. Second time someone clicks active will change to false
                            // and switch to the new upgraded weapon
                            foreach (ArmoryItems weapon in armoryAmmo)
                            {
                                if (weapon.Active)
                                {
                                    GameManager.instance.ammoInfoText.text = "Warning!\nSelecting will make " + weapon.Name + " inactive.";
                                    warningInfoDisplayed = true;
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // they have selected continue from weapon info fail scree
                            // set active state to false for any active upgraded weapon
                            foreach (ArmoryItems weapon in armoryAmmo)
                            {
                                if (weapon.Active)
                                {
                                    weapon.AmmoState(false);
                                    weapon.Counter.text = weapon.CostInfo;
                                    weapon.BackgroundImage.fillAmount = 0.0f;
                                }
                            }
                            warningInfoDisplayed = false;
                        }

                        GameManager.instance.OpenAmmoInfoText();

                        // Coins are only deducted after any active upgrade has been switched off.
                        DailyRewardManager.instance.SubtractCoins(ammoItem.Cost);

                        // save the deactivation time in playerprefs
                        System.DateTime deactivationTime = System.DateTime.Now.AddDays(1);

                        activeAmmo = true;
                        ammoItem.AmmoState(activeAmmo);
                        ammoItem.SetStartTime(deactivationTime);
                        // Saved so CheckifActive can restore the upgrade and its expiry after a
                        // restart.
                        PlayerPrefs.SetString(UPGRADED_AMMO, ammoItem.Name);
                        PlayerPrefs.SetString(DEACTIVE_TIME, deactivationTime.ToString());
                    }
                }
            }
        }
    }
}
