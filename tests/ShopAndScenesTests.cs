/*
 * Drives game scenes through the GameTest harness to check armory ammo upgrades, the coin store
 * and purchases, character browsing and unlocking, the tips screen and a weapon animator test
 * scene. A test opens a scene with Open, may write PlayerPrefs and call Relaunch so the scene
 * starts from those values, then feeds scripted steps (presses, swipes, keys, waits) through Play
 * or Logged, the latter also returning the log text. UI state is read back with TextOf and Find.
 * PlayerPrefs written earlier in a test carry over its later relaunches, and several asserts rely
 * on that.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ShopAndScenesTests : GameTest
{
    /// <summary>
    /// The coin balance lives under this key, and coinAmount shows the same number, as the 151
    /// checks in the store test confirm.
    /// </summary>
    const string Coins = DailyRewardManager.COINS_COLLECTED;

    [Fact]
    public void ArmoryShowsAmmoInfoAndBuysADayOfUpgradeKeptOverALaunch()
    {
        Open("Desert");
        // The balance is written after Open and only read through Relaunch, so the armory starts
        // with exactly 10 coins.
        PlayerPrefs.SetInt(Coins, 10);
        Relaunch("Desert");
        Play("press OpenArmory", "press OpenAmmoInfo(Laser)");

        Assert.True(Find<Animator>("ammoInfoAnim").GetBool("Open_b"));
        Assert.StartsWith("Experimental ammo that vaporizes", TextOf("ammoInfoText"));

        Play("press OpenAmmoInfo(Close)", "press OpenAmmoInfo(Incendiary)");
        Assert.StartsWith("Sets Zombies on fire", TextOf("ammoInfoText"));

        // Incendiary costs all 10 coins, and its counter starts just under a day, shown as 23 :59
        // :5x.
        Play("press SelectedAmmoType");
        Assert.False(Find<Animator>("ammoInfoAnim").GetBool("Open_b"));
        Assert.Equal("0", TextOf("coinAmount"));
        Assert.StartsWith("23 :59 :5", TextOf("Counter(Incendiary)"));

        // Restarting from the Loading scene checks that the upgrade, its remaining time and the
        // current ammo survive a launch.
        Relaunch("Loading");
        Play("wait 0.1");

        Assert.StartsWith("23 :59 :5", TextOf("Counter(Incendiary)"));
        Assert.Equal(GameManager.AmmoType.Incendary, GameManager.instance.currentAmmo);
    }

    [Fact]
    public void StoreAddsCoinsAndUnlocksCharactersOnlyWhenPaid()
    {
        Open("Desert");
        // None of the three buys adds coins at once. The 300 coin buy is declined, and the 50 and
        // 150 buys stay pending, leaving the balance at 1.
        string log = Logged("press CloseWindow", "press OpenStore", "press Buy50", "press Buy150", "press Buy300");

        Assert.Contains("Product: 'com.belriro.survivorrush.300coin', PurchaseFailureReason: PaymentDeclined", log);
        Assert.Equal("1", TextOf("coinAmount"));

        // Completing the pending 150 coin purchase gives 1 + 150 = 151. Incendiary then takes 10,
        // leaving 141.
        UnityPurchasing.Controller.CompletePurchase(Purchaser.PRODUCT_150COIN);
        Assert.Equal("151", TextOf("coinAmount"));
        Assert.Equal(151, PlayerPrefs.GetInt(Coins));
        Play("press OpenArmory", "press OpenAmmoInfo(Incendiary)", "press SelectedAmmoType");
        Assert.Equal("141", TextOf("coinAmount"));

        log = Logged("press SettingsOpen", "press PurchaseRestore");
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = Android", log);

        Open("Characters");
        // Swiping right from the first character shows The Hunter. BuyIAP alone must not unlock
        // it, so the select button stays absent until the purchase completes.
        Play("swipe right", "press OpenIAP", "press BuyIAP");
        Assert.True(GameObject.Find("SelectCharacter") == null);

        UnityPurchasing.Controller.CompletePurchase(Purchaser.PRODUCT_HUNTER);
        Assert.Equal("Unlocked", PlayerPrefs.GetString("The Hunter"));
        Assert.True(GameObject.Find("SelectCharacter") != null);
    }

    [Fact]
    public void CharacterSelectionShowsCharactersAndSelectStartsAGame()
    {
        Open("Desert");
        Play("press CloseWindow", "press CharacterSelection", "wait 0.1", "swipe left");

        Assert.Equal("The Merc", TextOf("cName"));
        Assert.Equal("Weapon: Shotgun\nDamage: High", TextOf("cDescription"));
        // With no saves recorded, all 25 saves The Merc needs are still missing.
        Assert.Equal("Find 25 more Survivors to unlock for free, or Unlock now for $0.99", TextOf("unlockInfo"));

        // A swipe while the purchase panel is open must not change the shown character.
        Play("press OpenIAP", "swipe left");
        Assert.True(Find<Animator>("IAPAnim").GetBool("IAP_active_b"));
        Assert.Equal("The Merc", TextOf("cName"));

        // Swiping right returns to The Ranger. Selecting starts Desert with the pistol's 12
        // rounds.
        Play("press CloseIAP", "swipe right", "press SelectCharacter", "wait 2.5");

        Assert.Equal("Desert", SceneManager.GetActiveScene().name);
        Assert.Equal("The Ranger", PlayerPrefs.GetString(GameManager.CURRENT_PLAYER));
        Assert.StartsWith("12 / ", TextOf("playerAmmo"));
    }

    [Fact]
    public void TipsGoForwardAndBackAreMarkedWatchedAndEscapeReturns()
    {
        Open("Tips");
        Assert.Equal("Tip 1", ShownTip());
        // Opening the tips screen alone marks the tips as watched.
        Assert.Equal("Yes", PlayerPrefs.GetString(GameManager.WATCHED_TIPS));

        Play("press DisplayNextTip");
        Assert.Equal("Tip 2", ShownTip());

        Play("press DisplayLastTip");
        Assert.Equal("Tip 1", ShownTip());

        Play("key Escape", "wait 0.1");
        Assert.Equal("Desert", SceneManager.GetActiveScene().name);
    }

    static string ShownTip()
    {
        // The shown tip is the Text on the first child of the TipManager object.
        return Find<TipManager>("TipManager").transform.GetChild(0).GetComponent<Text>().text;
    }

    [Fact]
    public void AnimatorTestSceneTitlesWeaponsAndDrivesShootAndReload()
    {
        Open("PlayerTesting");
        Animator anim = Find<Animator>("anim");
        string log = Logged("press ShootGun");

        Assert.Contains("Player Shoots", log);
        Assert.True(anim.GetBool("Shoot_b"));
        // Shooting disables the shoot button. The 0.6 s wait lets the shot finish before
        // reloading.
        Assert.False(Find<Button>("ShootGun").interactable);

        Play("wait 0.6", "press ReloadGun");
        Assert.False(anim.GetBool("Shoot_b"));
        Assert.True(anim.GetBool("Reload_b"));

        // After 1.6 s the reload has ended. PreviousWeapon from the first type wraps to Melee.
        Play("wait 1.6", "press PreviousWeapon");
        Assert.False(anim.GetBool("Reload_b"));
        Assert.Equal("Melee", TextOf("weaponTypeText"));

        string titles = "";
        // 13 NextWeapon presses step through every title from No Weapon (0) to Melee (12), ending
        // back on Melee.
        for (int type = 0; type <= 12; type++)
        {
            Play("press NextWeapon");
            titles += TextOf("weaponTypeText") + ",";
        }
        Assert.Equal("No Weapon,Pistol,Assult Rifle 01,Assult Rifle 02,Shotgun,SniperRifle,Rifle,SubMachineGun,RPG,MiniGun,Grenades,Bow,Melee,", titles);

        // Five more presses go 0, 1, 2, 3, 4, landing on Shotgun. Its reload logs one line per
        // shell, and counting split pieces minus one gives 4 within 2.5 s.
        log = Logged("press NextWeapon", "press NextWeapon", "press NextWeapon", "press NextWeapon", "press NextWeapon", "press ReloadGun", "wait 2.5");
        Assert.Equal(4, anim.GetInteger("WeaponType_int"));
        Assert.Equal(4, log.Split("Shotgun Reloading").Length - 1);
        Assert.False(anim.GetBool("Reload_b"));
    }

    [Fact]
    public void ArmoryCounterShowsTimeLeftFillAndExpires()
    {
        Open("Desert");

        // Seconds pass between writing the expiry and reading it, so the last digit is open. 90
        // minutes of a 24 hour upgrade is 90 / 1440 = 0.0625 fill, which is why the fill sits just
        // below that.
        Assert.Matches(@"^1 :29 :5\d$", CounterWith(TimeSpan.FromMinutes(90)));
        Assert.InRange(Find<Image>("OpenAmmoInfo(Incendiary)").fillAmount, 0.062f, 0.0625f);
        // Under an hour drops the hour field. Under a minute shows only seconds, so 10 s reads as
        // 09 s or 08 s.
        Assert.Matches(@"^4 :5\d$", CounterWith(TimeSpan.FromMinutes(5)));
        Assert.Matches(@"^0[89] s$", CounterWith(TimeSpan.FromSeconds(10)));

        // A past expiry resets the counter to its price and the fill to zero. It also removes the
        // upgrade key and returns the ammo to Normal.
        Assert.Equal("10 Coins", CounterWith(TimeSpan.FromSeconds(-1)));
        Assert.Equal(0, Find<Image>("OpenAmmoInfo(Incendiary)").fillAmount);
        Assert.False(PlayerPrefs.HasKey(ArmorySelection.UPGRADED_AMMO));
        Assert.Equal(GameManager.AmmoType.Normal, GameManager.instance.currentAmmo);
    }

    /// <summary>
    /// The Incendiary counter after a launch with that much time left on it.
    /// </summary>
    static string CounterWith(TimeSpan left)
    {
        PlayerPrefs.SetString(ArmorySelection.UPGRADED_AMMO, "Incendiary");
        // The expiry is stored as local time in DateTime.ToString form.
        PlayerPrefs.SetString(ArmorySelection.DEACTIVE_TIME, DateTime.Now.Add(left).ToString());
        Relaunch("Desert");
        return TextOf("Counter(Incendiary)");
    }

    [Fact]
    public void ArmoryNeedsTheFullCostAndWarnsBeforeReplacingAnActiveUpgrade()
    {
        Open("Desert");
        PlayerPrefs.SetInt(Coins, 24);
        Relaunch("Desert");
        // 24 coins buy Incendiary for 10, leaving 14. That is short of Explosive's cost, so the
        // balance stays at 14.
        Play("press OpenAmmoInfo(Incendiary)", "press SelectedAmmoType", "press OpenAmmoInfo(Explosive)", "press SelectedAmmoType");

        Assert.Equal("Get More Coins", TextOf("ammoInfoText"));
        Assert.Equal("14", TextOf("coinAmount"));

        PlayerPrefs.SetInt(Coins, 15);
        Relaunch("Desert");
        // Incendiary is still active from the earlier purchase. The first select only warns and
        // charges nothing.
        Play("press OpenAmmoInfo(Explosive)", "press SelectedAmmoType");

        Assert.Equal("Warning!\nSelecting will make Incendiary inactive.", TextOf("ammoInfoText"));
        Assert.Equal("15", TextOf("coinAmount"));

        // A second select confirms. All 15 coins go, Incendiary reverts to its price and Explosive
        // becomes the upgrade.
        Play("press SelectedAmmoType");
        Assert.Equal("0", TextOf("coinAmount"));
        Assert.Equal("10 Coins", TextOf("Counter(Incendiary)"));
        Assert.Equal("Explosive", PlayerPrefs.GetString(ArmorySelection.UPGRADED_AMMO));
    }

    [Fact]
    public void CharacterSwipesWrapAroundAndEscapeReturns()
    {
        Open("Characters");
        // Right from the first character wraps to the last, and left comes back.
        Play("swipe right");
        Assert.Equal("The Hunter", TextOf("cName"));

        Play("swipe left");
        Assert.Equal("The Ranger", TextOf("cName"));

        Play("key Escape", "wait 0.1");
        Assert.Equal("Desert", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void UnlockTextFollowsTheSavesNeededAndSavesUnlockTheCharacter()
    {
        Open("Characters");
        // The Merc needs 25 saves. 23 leave 2, 24 leave 1 with a singular noun, and 25 turn the
        // text into an unlock button.
        Assert.Equal("Find 2 more Survivors to unlock for free, or Unlock now for $0.99", UnlockInfoWith(23));
        Assert.Equal("Find 1 more Survivor to unlock for free, or Unlock now for $0.99", UnlockInfoWith(24));
        Assert.Equal("Unlock \nThe Merc", UnlockInfoWith(25));

        // Unlocking with saves spends them all, so the stored count is "0". The Merc's 4 rounds
        // show after the game starts.
        Play("press UnlockWithPoints");
        Assert.Equal("0", PlayerPrefs.GetString("CivSaves"));
        Assert.Equal("Unlocked", PlayerPrefs.GetString("The Merc"));

        Play("press SelectCharacter", "wait 2.5");
        Assert.Equal("The Merc", PlayerPrefs.GetString(GameManager.CURRENT_PLAYER));
        Assert.StartsWith("4 / ", TextOf("playerAmmo"));
    }

    /// <summary>
    /// The Merc's unlock information after a launch with that many saves.
    /// </summary>
    static string UnlockInfoWith(int saves)
    {
        // Saves are stored as a string, not an int.
        PlayerPrefs.SetString("CivSaves", saves.ToString());
        Relaunch("Characters");
        Play("swipe left");
        return TextOf("unlockInfo");
    }

    [Fact]
    public void ADragCountsAsASwipeOnlyPastFiftyPixels()
    {
        Open("Characters");
        // From the centre at x = 960, ending at 910 moves exactly 50 px, which is not a swipe. 909
        // moves 51 px, swiping left to The Merc.
        Drag(910);
        Assert.Equal("The Ranger", TextOf("cName"));

        Drag(909);
        Assert.Equal("The Merc", TextOf("cName"));
    }

    /// <summary>
    /// Presses the mouse at the screen centre, moves it to x in one frame and lets go.
    /// </summary>
    static void Drag(float x)
    {
        // Each stage gets its own frame, so the press, the move and the release are each seen in a
        // separate update.
        Input.SetMouse(true, new Vector3(960, 540, 0));
        Engine.Step();
        Input.SetMouse(true, new Vector3(x, 540, 0));
        Engine.Step();
        Input.SetMouse(false, new Vector3(x, 540, 0));
        Engine.Step();
    }

    [Fact]
    public void TipsWrapAroundBothWays()
    {
        Open("Tips");
        // With three tips, going back from Tip 1 wraps to Tip 3 and going forward from Tip 3 wraps
        // to Tip 1.
        Play("press DisplayLastTip");
        Assert.Equal("Tip 3", ShownTip());

        Play("press DisplayNextTip");
        Assert.Equal("Tip 1", ShownTip());
    }
}
