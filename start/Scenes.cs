using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Playables;
using UnityEngine.UI;

/// <summary>
/// The scenes of the game, built in code in their plainest working form, as the engine would load them from
/// the build. Objects that fill a field are named after that field; a button is named after the call its
/// click makes. Art and sound are blank placeholders.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Registers the scenes in build order.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Loading", BuildLoading);
        Engine.RegisterScene("Desert", BuildDesert);
        Engine.RegisterScene("Characters", BuildCharacters);
        Engine.RegisterScene("Tips", BuildTips);
        Engine.RegisterScene("PlayerTesting", BuildPlayerTesting);
    }

    /// <summary>
    /// A new object, under the parent when one is given.
    /// </summary>
    static GameObject Make(string name, Transform parent = null)
    {
        GameObject gameObject = new GameObject(name);
        if (parent != null)
        {
            gameObject.transform.SetParent(parent);
        }
        return gameObject;
    }

    /// <summary>
    /// A new object holding one component of the given type.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// A text, named after the field it fills.
    /// </summary>
    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// A button named after the call its click makes, with that call as its listener.
    /// </summary>
    static Button MakeButton(string name, Transform parent, UnityAction onClick)
    {
        Button button = Add<Button>(name, parent);
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    /// <summary>
    /// Scene 0: the launch, which sets the first-run flag and opens Desert.
    /// </summary>
    static void BuildLoading()
    {
        Add<LoadingScene>("LoadingScene").loader = Add<bl_SceneLoader>("loader");
    }

    /// <summary>
    /// Scene 2: the character selection, with its purchase panel. The unlock information and the two unlock
    /// buttons sit under lockButton, which the selection shows for a locked character.
    /// </summary>
    static void BuildCharacters()
    {
        if (CharacterList.instance == null)
        {
            AddStandInCharacterList();
        }
        bl_SceneLoader loader = Add<bl_SceneLoader>("loader");
        Add<SelectionScreenMobile>("SelectionScreenMobile").loader = loader;
        Add<Purchaser>("Purchaser");

        PlayAd playAd = Add<PlayAd>("PlayAd");
        playAd.IAPAnim = Add<Animator>("IAPAnim");
        MakeButton("BuyIAP", playAd.IAPAnim.transform, playAd.BuyIAP);
        MakeButton("CloseIAP", playAd.IAPAnim.transform, playAd.CloseIAP);

        CharacterSelection selection = Add<CharacterSelection>("CharacterSelection");
        selection.releasedCharacters = 8;
        selection.cName = Label("cName", null);
        selection.cDescription = Label("cDescription", null);
        selection.selectButton = MakeButton("SelectCharacter", null, null);
        selection.lockButton = MakeButton("lockButton", null, null);
        selection.unlockInfo = Label("unlockInfo", selection.lockButton.transform);
        selection.savesButton = MakeButton("UnlockWithPoints", selection.lockButton.transform, null);
        selection.IAP_Button = MakeButton("OpenIAP", selection.lockButton.transform, playAd.OpenIAP);
        selection.characterCamaras = CharacterDirectors("characterCamaras", 0);
        selection.playerAnimations = CharacterDirectors("playerAnimations", 0);
        selection.selectedAnimations = CharacterDirectors("selectedAnimations", 2);
    }

    /// <summary>
    /// When the scene is opened on its own, a CharacterList as Desert would have kept it, with the unlocks the
    /// Desert's GameManager would have read from the prefs. It is disabled, so that its Start does not ask for
    /// the Desert's daily rewards.
    /// </summary>
    static void AddStandInCharacterList()
    {
        CharacterList characterList = Add<CharacterList>("CharacterList");
        characterList.gameObject.AddComponent<AudioSource>();
        characterList.enabled = false;
        foreach (string name in new string[] { "The Ranger", "The Merc", "The Commando", "The Survivor", "The Biker", "The Grunt", "The Scout", "The Hunter" })
        {
            characterList.characters.Add(new Characters(name, name == "The Ranger" || PlayerPrefs.GetString(name) == "Unlocked"));
        }
    }

    /// <summary>
    /// One timeline for each of the eight characters, named after the field and the index.
    /// </summary>
    static PlayableDirector[] CharacterDirectors(string field, double duration)
    {
        PlayableDirector[] directors = new PlayableDirector[8];
        for (int index = 0; index < directors.Length; index++)
        {
            directors[index] = Timed(field + "[" + index + "]", null, duration);
        }
        return directors;
    }

    /// <summary>
    /// Scene 3: the tips, three of them, each a prefab whose text names it.
    /// </summary>
    static void BuildTips()
    {
        TipManager tipManager = Add<TipManager>("TipManager");
        tipManager.tips = new PlayableDirector[3];
        for (int index = 0; index < tipManager.tips.Length; index++)
        {
            GameObject tip = Engine.Prefab("Tip" + (index + 1));
            tip.AddComponent<Text>().text = "Tip " + (index + 1);
            tipManager.tips[index] = tip.AddComponent<PlayableDirector>();
        }
        tipManager.loader = Add<bl_SceneLoader>("loader");
        tipManager.nextTip = MakeButton("DisplayNextTip", null, tipManager.DisplayNextTip);
        tipManager.lastTip = MakeButton("DisplayLastTip", null, tipManager.DisplayLastTip);
        tipManager.exitTips = MakeButton("LoadLevel(Desert)", null, () => tipManager.loader.LoadLevel("Desert"));
    }

    /// <summary>
    /// Scene 4: the animator test. Its buttons are wired by PlayerTesting itself. The animator, a child of the
    /// tester, sends ShotComplete after a shot, ReloadComplete after a reload, and for the shotgun (weapon type 4)
    /// ShotgunReload for each shell instead.
    /// </summary>
    static void BuildPlayerTesting()
    {
        PlayerTesting playerTesting = Add<PlayerTesting>("PlayerTesting");
        playerTesting.anim = Add<Animator>("anim", playerTesting.transform);
        playerTesting.anim.AddClipEvent("ShotComplete", 0.5f, animator => animator.GetBool("Shoot_b"));
        playerTesting.anim.AddClipEvent("ReloadComplete", 1.5f, animator => animator.GetBool("Reload_b") && animator.GetInteger("WeaponType_int") != 4);
        playerTesting.anim.AddClipEvent("ShotgunReload", 0.5f, animator => animator.GetBool("Reload_b") && animator.GetInteger("WeaponType_int") == 4);
        playerTesting.weaponTypeText = Label("weaponTypeText", null);
        playerTesting.updateButton = MakeButton("UpdateSettings", null, null);
        playerTesting.shootButton = MakeButton("ShootGun", null, null);
        playerTesting.reloadButton = MakeButton("ReloadGun", null, null);
        playerTesting.previousButton = MakeButton("PreviousWeapon", null, null);
        playerTesting.nextButton = MakeButton("NextWeapon", null, null);
    }
}
