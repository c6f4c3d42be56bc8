using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ExaGames.Common;
using System.Collections;
using Cinemachine;
using System;
using UnityEngine.Playables;
using Chronos;

/// <summary>
/// The Central Hub for the game. Has ties and interactions with all parts of the game.
/// </summary>
public class GameManager : BaseBehaviour
{
    //Static Instansce used by several scripts 
    [Tooltip("Static instance of GameManager to get accessed by all scripts")]
    public static GameManager instance;

    //GameManager PlayPrefs keys
    public const string HIGH_SCORE = "HighScore";
    private const string MUSIC_OFF = "MusicOff";
    private const string SFX_OFF = "sfxOFF";
    public const string CURRENT_PLAYER = "CurrentPlayer";
    public const string WATCHED_TIPS = "WatchTips";
    public const string SETTINGS_OPEN = "OpenSettings_b";
    public const string CLOSE_GAME = "com.belriro.survivorrush.close_game";

    //Camera Objects
    //0 is the StandardCamera, 1 is ExtraWideScreen
    public CinemachineVirtualCamera[] gameCameras;
    public CinemachineVirtualCamera activeCamera;

    [Header("Playable Timelines")]
    [Tooltip("Animation to play when player is alive and loses"), Space(5)]
    public PlayableDirector loseAlive;
    [Tooltip("Animation to play when player dies")]
    public PlayableDirector loseDead;
    [Tooltip("Timeline that plays Base animation (gate and sniper)")]
    public PlayableDirector mainBackground;

    #region UI Variables
    [Header("UI Screens"), Space(10)]
    [Tooltip("Main Menus Screen Objects"), Space(5)]
    public GameObject mainScreen;
    [Tooltip("Gameplay UI Objects")]
    public GameObject gameplayScreen;
    [Tooltip("Paused Screen Objects")]
    public GameObject pausedScreen;
    [Tooltip("GameOver Screen Objects")]
    public GameObject gameOverScreen;
    [Tooltip("Displays score at the end of level")]
    public Text levelScore;
    [Tooltip("Display that tells player why game has ended")]
    public Text gameOverMessage;
    [Tooltip("Start Countdown Objects")]
    public GameObject startCountdownScreen;
    [Tooltip("Settings Screen Objects")]
    public Animator settingsOptions;
    [Tooltip("New Character Notifictaion Icon")]
    public GameObject charNotifictaion;
    [Tooltip("Pop-up GameObject when lives are empty and need to watch an Ad")]
    public GameObject livesAreEmptyPopUp;
    [Tooltip("Pop-up Text box")]
    public Text popupText;
    [Tooltip("Share Menu Options")]
    public Animator shareMenu;
    [Tooltip("Tips Button Animator")]
    public Animator tipsButton;
    [Tooltip("GameCenter Leaderboard Button")]
    public Button highscoreButton;
    [Tooltip("Animator responsible for weapon change animation")]
    public Animator weaponAnim;
    [Tooltip("Image that user interacts with to turn on/off music")]
    public Image musicButton;
    [Tooltip("Image that user interacts with to turn on/off sfx")]
    public Image sfxButton;
    [Tooltip("Restore Purchases Button")]
    public Button restoreButton;
    [Tooltip("Skip Death Scene Button")]
    public GameObject skipButton;
    [Tooltip("Continue Play Button")]
    public GameObject continueButton;
    [Tooltip("Armory/Coin Button")]
    public Text[] coinAmount;
    [Tooltip("Armory Page Animator")]
    public Animator armoryAnim;
    [Tooltip("Store Page Animator")]
    public Animator storeAnim;

    [Header("Special Ammo Info"), Space(5)]
    [Tooltip("Info box animatior for Special Ammo")]
    public Animator ammoInfoAnim;
    [Tooltip("Button to close Ammo Info box")]
    public Button ammoInfoClose;
    [Tooltip("Button to select type of Ammo")]
    public Button ammoInfoSelect;
    [Tooltip("Ammo info")]
    public Text ammoInfoText;
    #region Gmaeplay UI items
    [Header("Gameplay Objects"), Space(10)]
    [Space(5)]
    [Tooltip("Objects to turn off when lives are full")]
    public GameObject[] livesAreFull;
    [Tooltip("Current Lives Counter")]
    public Text[] currentLives;
    [Tooltip("Time To Next Live Text")]
    public Text timeToNextLife;
    [Tooltip("Current Ammo display image")]
    public Image ammoBox;
    [Tooltip("Display for Player Ammo")]
    public Text playerAmmo;
    [Tooltip("Bool to identify when Player has low ammo causing a chance of Ammo to be spawned")]
    public bool lowAmmo;
    [Tooltip("Current Score this Game")]
    public uint currentScore;
    [Tooltip("Current Score display")]
    public Text scoreText;
    [Tooltip("Max Score every reached")]
    public uint highScore;
    [Tooltip("Max Score display")]
    public Text highScoreText;
    [Tooltip("Civilian Saves display")]
    public Text civilianSavesText;
    public Text civilianSavesTextGameOver;
    [Tooltip("Base Health Images")]
    public Image[] baseHealth;
    [Tooltip("Base Health Animator")]
    public Animator baseAnim;
    [Tooltip("Index number of the next health block lost")]
    public int healthIndex;
    [Tooltip("Pause Button")]
    public Button pauseButton;
    #endregion
    #endregion

    #region Game Variables
    //ColorBlock Colors to use for buttons
    readonly Color _red = new Color(0.486f, 0.102f, 0.102f, 1);
    readonly Color _green = new Color(0.176f, 0.58f, 0.078f, 1);
    //Text object for LeaderboardButton
    [Tooltip("Text for LeaderBoard Button")]
    public Text leaderboardText;
    //Is player able to continue
    [Tooltip("Is player able to continue")]
    public bool canContinue = true;
    public enum AmmoType
    {
        Normal,
        Incendary,
        Explosive,
        Laser
    }
    public AmmoType currentAmmo;

    public string selectedAmmo;
    //Mixer Volume Levels
    float musicVolLevel = -80;
    float sfxVolLevel = -80;

    [HideInInspector]
    public bool tapticCompatible;
    #endregion

    #region Audio Variables
    [Header("Audio Objects"), Space(10)]
    [Space(5)]
    [Tooltip("AudioMixer to control Volume levels")]
    public UnityEngine.Audio.AudioMixer mixer;
    #endregion

    #region Private Variables    
    //Get the current scene
    Scene scene;
    public bool newCharacter;
    public Clock rClock;
    bool ammoFlashing;
    bool newHighScore;
    bool countersOff;
    //GameObjects for the gameplay UI
    LivesManager livesManager;
    PlayerController thePlayer;
    float continueDelay;
    DateTime inBackground;
    bool isInFocus;
    #endregion

    /// <summary>
    /// This is called before the scene loads
    /// </summary>
    private void Awake()
    {      
        //Get game instance
        instance = this;
        //Get the current scene
        scene = SceneManager.GetActiveScene();
        //GameObjects for the gameplay UI
        livesManager = UnityEngine.Object.FindObjectOfType<LivesManager>();
        //Find player controller
        thePlayer = UnityEngine.Object.FindObjectOfType<PlayerController>();
        //Set player to default Character
        if (!PlayerPrefs.HasKey("The Ranger") || PlayerPrefs.GetString("The Ranger") != "Unlocked")
        {
            PlayerPrefs.SetString("The Ranger", "Unlocked");
        }
        //Ensure Starting Lives are 5
        if (PlayerPrefs.GetInt("ExaGames.Common.MaxLives") != 5)
        {
            //Set max lives for initial play
            PlayerPrefs.SetInt("ExaGames.Common.MaxLives", 5);
        }
        //Update Store Coin display
        if (PlayerPrefs.HasKey(DailyRewardManager.COINS_COLLECTED))
        {
            foreach (Text item in coinAmount)
            {
                item.text = PlayerPrefs.GetInt(DailyRewardManager.COINS_COLLECTED).ToString();
            }
        }            
        #region AmmoManager
        //Set AmmoType to the Normal
        currentAmmo = AmmoType.Normal;        
        #endregion
        //Find Camera in scene and change priority to active Camera
        if (Screen.currentResolution.width > 2400)
        {
            // Cinemachine shows the virtual camera with the higher priority, so screens wider than
            // 2400 pixels use the wide camera at 11 over the standard one at 9.
            gameCameras[0].m_Priority = 9;
            gameCameras[1].m_Priority = 11;
        }
        else
        {
            gameCameras[0].m_Priority = 11;
            gameCameras[1].m_Priority = 9;
        }
        
		#region HighScore Display
        //Check if Player has a High Score and grab it, if not then 0
        if (PlayerPrefs.HasKey(HIGH_SCORE))
        {
            // A stored value that does not parse leaves highScore at 0, because TryParse sets its
            // out value to default on failure.
            if(uint.TryParse(PlayerPrefs.GetString(HIGH_SCORE), out highScore))
            {
                highScoreText.text = "Hi Score: " + highScore.ToString();
            }
            else
                highScoreText.text = "Hi Score: " + highScore.ToString();
        }
        else
            highScoreText.text = "Hi Score: 0";
        #endregion
    }

    /// <summary>
    /// This is called first time scene loads
    /// </summary>
    void Start()
    {
		#region Player Attacked away during gameplay logic
        //Check if Player played away while gameplay
        if (PlayerPrefs.HasKey(CLOSE_GAME))
        {
            Debug.Log("Get Times called again");
            PlayerPrefs.DeleteKey(CLOSE_GAME);
            //Process LivesManager Times
            DailyRewardManager.instance.GetTimes(true);
        }
        #endregion
        //Get Coin Count
        DailyRewardManager.instance.GetCoinCount();
        //Process Armory Ammo selection
        ArmorySelection.instance.CheckifActive();
        #region Main Menu Start Logic
        //Play Character select sound if not already playing
        if (!CharacterList.instance.GetComponent<AudioSource>().isPlaying)
        {
            CharacterList.instance.GetComponent<AudioSource>().Play();
        }
        //Add listener that connects to the Leaderboar button and displays when clicked
        highscoreButton.onClick.AddListener(ShowLeaderboards);
        //Update Saves Total Display
        civilianSavesText.text = CharacterList.instance.saves.ToString();
        //Get the Maximum Amount of blocks the length of the array
        healthIndex = (baseHealth.Length - 1);
        //Turn off UI Timescale
        rClock.paused = true;
        #region Tutorial Tips
        //Turn off Tutorial Tips Button
        if (PlayerPrefs.HasKey(WATCHED_TIPS))
        {
            tipsButton.enabled = false;
        }
        #endregion Tutorial Tips
        //By deafult set Current player to Ranger
        if (!PlayerPrefs.HasKey(CURRENT_PLAYER))
        {
            PlayerPrefs.SetString(CURRENT_PLAYER, "The Ranger");
        }
        //Turn on all Health Hearts
        foreach (Image item in baseHealth)
        {
            item.gameObject.SetActive(true);
        }
		#region Pause Button
        //Check if Pause Button is interactable
        if (!pauseButton.IsInteractable())
        {
            pauseButton.interactable = true;
        }
		#endregion
        // RestartScene sets this key before reloading, so a restart skips the menu and starts a
        // game at once; the key is removed first so the next load shows the menu.
        if (PlayerPrefs.HasKey("Restart"))
        {
            PlayerPrefs.DeleteKey("Restart");
            JustPlay();
		}
        else
        {
            // With no first-run key the menu background is built here, unless it is already
            // playing.
            if (!PlayerPrefs.HasKey(LoadingScene.FIRST_RUN))
            {
                if (MainMenueBackground.instance.backgroundPlaying == false)
                {
                    Debug.Log("MMB from GameManager");
                    MainMenueBackground.instance.StartCoroutine("CreateScene");
                }
            }
        }
        #endregion Main Menu Start Logic
        #region Game Setting Options
        #region Audio
        //Action to play when game begins
        if (!PlayerPrefs.HasKey(MUSIC_OFF))
        {
            musicButton.color = _green;
            // Flips between the two levels: -80 becomes -(-80 + 80) = 0, and 0 becomes -(0 + 80) =
            // -80.
            musicVolLevel = -(musicVolLevel + 80);
            mixer.SetFloat("musicVol", musicVolLevel);
        }
        else
        {
            musicButton.color = _red;
        }
        if (!PlayerPrefs.HasKey(SFX_OFF))
        {
            sfxButton.color = _green;
            sfxVolLevel = -(sfxVolLevel + 80);
            mixer.SetFloat("sfxVol", sfxVolLevel);
        }
        else
        {
            sfxButton.color = _red;
        }
        #endregion
        #endregion Game Setting Options
        #region New Character Notification Logic
        //Loop through array of characters to determine if any characters are unlocked or not
        foreach (Characters item in CharacterList.instance.characters)
        {
            switch (PlayerPrefs.GetString(item.Name))
            {
                case "Unlocked":
                    item.Unlocked = true;
                    break;
                default:
                    if (CharacterList.instance.saves >= CharacterList.instance.newCharacterCost)
                    {
                        newCharacter = true;
                        NewCharAvailible();
                    }
                    break;
            }
        }
        #endregion
    }

    /// <summary>
    /// This is called every frame
    /// </summary>
    void Update()
    {
        // The ammoFlashing flag keeps a second flashing coroutine from starting while one is
        // running.
        if (lowAmmo && !ammoFlashing)
        {
            StartCoroutine("FlashAmmoCo");
        }
        //Ensure POpUp is visisble when lives are empty and hide when they are not
        if (!livesManager.HasMaxLives)
        {
            popupText.text = "Out of Lives\n" + livesManager.RemainingTimeString + " til next life";
            foreach (GameObject item in livesAreFull)
            {
                item.SetActive(true);
            }
        }
        else
        {
            foreach (GameObject item in livesAreFull)
            {
                item.SetActive(false);
            }
        }
        //Check Continue button time
        if (continueButton.activeSelf)
        {
            if (continueDelay < Time.time)
            {
                continueButton.SetActive(false);
            }
        }
        // Settings cannot stay open once the main screen is hidden, for example after a game
        // starts.
        if (!mainScreen.activeSelf && settingsOptions.GetBool(SETTINGS_OPEN))
        {
            settingsOptions.SetBool(SETTINGS_OPEN, false);
        }
        // Back closes settings first and only then the armory, one panel per press.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(settingsOptions.GetBool(SETTINGS_OPEN))
            {
                SettingsOpen();
            }
            else if(armoryAnim.GetBool("Open"))
            {
                OpenArmory();
            }
        }
    }
    /// <summary>
    /// Regaining focus reloads the game when the current time is past the stored daily-reward time;
    /// losing focus saves prefs and pauses a running game.
    /// </summary>
    void OnApplicationFocus(bool isFocused)
    {
        if (isFocused)
        {
            //Check if PlayerPrefCheck is set
            if (PlayerPrefs.HasKey(DailyRewardManager.NEXT_OPEN))
            {
                inBackground = DateTime.Parse(PlayerPrefs.GetString(DailyRewardManager.NEXT_OPEN));
                //Calculate if player has been away long enough to restart game for Lives check
                if (DateTime.Now > inBackground)
                {
                    // The flag is stored before the reload so Start in the new scene can request
                    // fresh times.
                    PlayerPrefs.SetString(CLOSE_GAME, inBackground.ToString());
                    SceneManager.LoadScene(0);
                }
            }
        }
        else
        {
            //Save things just in case
            PlayerPrefs.Save();
            //Check if game is running and pause it if true
            if (!pausedScreen.activeSelf)
            {
                if (gameplayScreen.activeSelf)
                {
                    PauseGame();
                }
            }
        }
    }
    /// <summary>
    /// Open Info Box to select Ammo
    /// </summary>
    /// <param name="_type"></param>
    public void OpenAmmoInfo(string _type)
    {
        // The info box toggles open or closed on every call, and a "Close" request also resets the
        // ammo to Normal.
        OpenAmmoInfoText();
        if (_type != "Close")
        {
            selectedAmmo = _type;
            RunAmmoSwitch();
        }
        else
        {
            currentAmmo = AmmoType.Normal;
            selectedAmmo = "Normal";
        }

    }
    /// <summary>
    /// Set's Current ammo bsed on information from infobox
    /// </summary>
    public void RunAmmoSwitch()
    {
        // Strings that match no case leave currentAmmo and the info text unchanged.
        switch (selectedAmmo)
        {
            //Set the current ammo for the Special Ammo
            case "Normal":
                {
                    currentAmmo = AmmoType.Normal;
                    ammoInfoText.text = "Standard issue ammo";
                    break;
                }
            case "Incendiary":
                {
                    currentAmmo = AmmoType.Incendary;
                    //Edit text object to show in tutorial box
                    ammoInfoText.text = "Sets Zombies on fire, and causes additional damage while on fire";
                    break;
                }
            case "Explosive":
                {
                    currentAmmo = AmmoType.Explosive;
                    //Edit text object to show in tutorial box
                    ammoInfoText.text = "Tipped with small secondary charge for that extra damage kick";
                    break;
                }
            case "Laser":
                {
                    currentAmmo = AmmoType.Laser;
                    //Edit text object to show in tutorial box
                    ammoInfoText.text = "Experimental ammo that vaporizes the dead, at least that what the box says";
                    break;
                }
        }
    }
    /// <summary>
    /// Opens the Info box for selecting a special ammo
    /// </summary>
    public void OpenAmmoInfoText()
    {
        ammoInfoAnim.SetBool("Open_b", !ammoInfoAnim.GetBool("Open_b"));
    }
    public void SelectedAmmoType()
    {
        ArmorySelection.instance.SelectedAmmo(selectedAmmo);
    }
    /// <summary>
    /// Starts the game when Play Game button is pressed
    /// </summary>
    public void JustPlay()
    {
        if (!MainMenueBackground.instance.hasPlayedBefore)
        {
            MainMenueBackground.instance.hasPlayedBefore = true;
            PlayerPrefs.SetString(GameManager.WATCHED_TIPS, "Yes");
            tipsButton.enabled = false;
        }
        // With no lives left, the out-of-lives pop-up is shown instead of starting a game.
        if (livesManager.Lives > 0)
        {
            // These screens are toggled, not set, so JustPlay and StartGame assume the menu is
            // showing and gameplay is hidden.
            mainScreen.SetActive(!mainScreen.activeSelf);
            thePlayer.CharacterSelection(PlayerPrefs.GetString(GameManager.CURRENT_PLAYER));
            CharacterList.instance.GetComponent<AudioSource>().Stop();
            StartCoroutine("StartGame");        
        }
        else
        {
            livesAreEmptyPopUp.GetComponent<Animator>().SetBool("IAP_active_b", true);
        }
    }
    /// <summary>
    /// Starts the game after returning all items to original positions
    /// </summary>
    public IEnumerator StartGame()
    {
        MainMenueBackground.instance.DeleteScene();
        gameplayScreen.SetActive(!gameplayScreen.activeSelf);
        startCountdownScreen.SetActive(!startCountdownScreen.activeSelf);
        // The countdown lasts 2.5 seconds on the game's clock before play starts.
        yield return myTime.WaitForSeconds(2.5f);
        MainMenueBackground.instance.LastCheck();
        GetComponent<AudioSource>().Play();
        // This toggle unpauses the clock only because Start left it paused.
        rClock.paused = !rClock.paused;
        mainBackground.Play();
        startCountdownScreen.SetActive(!startCountdownScreen.activeSelf);
        // A life is consumed only after the countdown finishes.
        livesManager.ConsumeLife();        
    }
    #region Score Update    
    public void IncreaseScore(uint _points)
    {
        // Scores are unsigned and the high score is saved as a string, which Awake parses back.
        currentScore += _points;
        if (currentScore > highScore)
        {
            newHighScore = true;
            highScore = currentScore;
            PlayerPrefs.SetString(HIGH_SCORE, highScore.ToString());
        }
        scoreText.text = currentScore.ToString();
    }
    #endregion
    /// <summary>
    /// Deletes the main menu background scene
    /// </summary>
    public void CharacterSelection()
    {
        FindObjectOfType<MainMenueBackground>().DeleteScene();
    }
    /// <summary>
    /// Shuts off lives pop-up when player exits using back arrow
    /// </summary>
    public void ClosePopUp()
    {
        livesAreEmptyPopUp.GetComponent<Animator>().SetBool("IAP_active_b", false);
    }
    #region Game actions
    /// <summary>
    /// Restart current level
    /// </summary>
    public void RestartScene(bool _restart)
    {
        if (_restart)
        {
            PlayerPrefs.SetString("Restart", "Y");
        }
        // Removing the first-run key lets Start build the menu background after the reload.
        if (PlayerPrefs.HasKey(LoadingScene.FIRST_RUN))
        {
            PlayerPrefs.DeleteKey(LoadingScene.FIRST_RUN);
        }
        SceneManager.LoadScene(scene.name);
    }
    /// <summary>
    /// Resumes game after player has been defeated using a ContinueLife()
    /// </summary>
    public void SaveYourself()
    {
        //Stops the Defeated CO so it won't count towards score if player chose to continue
        StopCoroutine("DefeatedDeadCo");
        canContinue = false;
        //Continue animation of player based on where it was left off
        thePlayer.continued.initialTime = thePlayer.killed.time;
        thePlayer.continued.Play();
        thePlayer.StartCoroutine("ContinueGame", (float)(thePlayer.continued.duration - thePlayer.continued.time));
        //Turn off Killed animation
        thePlayer.killed.Stop();
        //Continue animation of zombie so they don't kkep their grip on player to re-kill him
        thePlayer.killerZombie.playerSaved.initialTime = thePlayer.killerZombie.killPlayer.time;
        thePlayer.killerZombie.playerSaved.Play();
        thePlayer.killerZombie.killPlayer.Stop();
        //Consume a life from the total from the Lives Manager
        livesManager.ConsumeLife();
        //Turn off continue button
        continueButton.SetActive(false);
        skipButton.SetActive(false);
    }
    #endregion
    #region Pause Game
    /// <summary>
    /// Pauses the game when Time Clock is stopped, and enemies are set to idle, and music stops, and UI change
    /// </summary>
    public void PauseGame()
    {
        // The clock, the screens and the sounds are all toggled, so each call switches between
        // paused and running, and animator speeds follow the new clock state.
        rClock.paused = !rClock.paused;
        gameplayScreen.SetActive(!gameplayScreen.activeSelf);
        pausedScreen.SetActive(!pausedScreen.activeSelf);
        AudioManager.instance.PauseSounds();
        EnemyController[] enemies = UnityEngine.Object.FindObjectsOfType<EnemyController>();
        CivilianRunAway[] civilians = UnityEngine.Object.FindObjectsOfType<CivilianRunAway>();
        if (rClock.paused)
        {
            if (thePlayer.anim != null)
            {
                thePlayer.anim.speed = 0;
            }            
            if (enemies.Length > 0)
            {
                foreach (EnemyController item in enemies)
                {
                    item.anim.speed = 0;
                }
            }
            if (civilians.Length > 0)
            {
                foreach (CivilianRunAway item in civilians)
                {
                    item.GetComponentInChildren<Animator>().speed = 0;
                }
            }
        }
        else
        {
            if (thePlayer.anim != null) 
            { 
                thePlayer.anim.speed = 1;
            }
            if (enemies.Length > 0)
            {
                foreach (EnemyController item in enemies)
                {
                    item.anim.speed = 1;
                }
            }
            if (civilians.Length > 0)
            {
                foreach (CivilianRunAway item in civilians)
                {
                    item.GetComponentInChildren<Animator>().speed = 1;
                }
            }
        }
    }
    #endregion
    #region Gameplay Actions    
    /// <summary>
    /// Flashes Background of Ammo icon when ammo count is low, sp chance of more ammo clips spawning is higher
    /// </summary>
    /// <returns></returns>
    IEnumerator FlashAmmoCo()
    {
        ammoFlashing = true;
        // Each cycle lasts one second, red for half and the original colour for half, and the loop
        // ends once lowAmmo is cleared.
        while (lowAmmo)
        {
            Color startColor = ammoBox.color;
            ammoBox.color = Color.red;
            yield return myTime.WaitForSeconds(0.5f);
            ammoBox.color = startColor;
            yield return myTime.WaitForSeconds(0.5f);
        }
        ammoFlashing = false;
    }
    /// <summary>
    /// Turns On New Character notification Gameobject
    /// </summary>
    public void NewCharAvailible()
    {
        charNotifictaion.SetActive(newCharacter);
    }
    #endregion
    #region Button Actions
    public void SettingsOpen()
    {
        // Both branches toggle the settings panel; only the button label depends on sign-in.
        if (GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated)
        {
            leaderboardText.text = "Leaderboard";
            settingsOptions.SetBool(SETTINGS_OPEN, !settingsOptions.GetBool(SETTINGS_OPEN));
        }
        else
        {
            leaderboardText.text = "Sign In";
            settingsOptions.SetBool(SETTINGS_OPEN, !settingsOptions.GetBool(SETTINGS_OPEN));
        }            
    }
    public void OpenArmory()
    {
        armoryAnim.SetBool("Open", !armoryAnim.GetBool("Open"));
    }
    public void OpenStore()
    {
        storeAnim.SetBool("Open_b", !storeAnim.GetBool("Open_b"));
    }
    #endregion
    #region Audio Controls
    public void Music()
    {
        //Switch Mixer Levels here
        if (PlayerPrefs.HasKey(MUSIC_OFF))
        {
            PlayerPrefs.DeleteKey(MUSIC_OFF);
            musicButton.color = _green;
        }
        else
        {
            PlayerPrefs.SetInt(MUSIC_OFF, 0);
            musicButton.color = _red;
        }
        // Same flip as in Start: 0 dB on and -80 dB off.
        musicVolLevel = -(musicVolLevel + 80);
        mixer.SetFloat("musicVol", musicVolLevel);
    }

    public void SoundFX()
    {
        //Switch Mixer Levels here
        if (PlayerPrefs.HasKey(SFX_OFF))
        {
            PlayerPrefs.DeleteKey(SFX_OFF);
            sfxButton.color = _green;
        }
        else
        {
            PlayerPrefs.SetInt(SFX_OFF, 0);
            sfxButton.color = _red;
        }
        sfxVolLevel = -(sfxVolLevel + 80);
        mixer.SetFloat("sfxVol", sfxVolLevel);
    }
    #endregion
    /// <summary>
    /// Turns off time and opens a dialog box for player options when they are defeated but still alive
    /// </summary>
    IEnumerator DefeatedAliveCo()
    {
        // The player survived but the base fell; the game-over screen appears after 5 seconds on
        // the game clock.
        gameplayScreen.SetActive(!gameplayScreen.activeSelf);
        skipButton.SetActive(true);
        if (newHighScore)
        {
            levelScore.text = "New High Score: " + currentScore.ToString();
            // The high score is sent only when a new one was set this game and the player is
            // signed in.
            if (GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated)
            {
                GooglePlaySR.instance.UploadGoogleScore((int)highScore);
            }
        }
        else
        {
            levelScore.text = "Score: " + currentScore.ToString();
        }
        civilianSavesTextGameOver.text = "Saves: " + CharacterList.instance.saves.ToString();
        thePlayer.EndGame();
        loseAlive.Play();
        yield return myTime.WaitForSeconds(5f);
        rClock.paused = true;
        skipButton.SetActive(false);
        gameOverScreen.SetActive(true);
    }
    /// <summary>
    /// Turns off time and opens a dialog box when player is defeated
    /// </summary>
    IEnumerator DefeatedDeadCo()
    {
        gameplayScreen.SetActive(!gameplayScreen.activeSelf);
        skipButton.SetActive(true);
        // The continue button is offered only with lives left and no continue used yet, and Update
        // hides it 5 seconds later.
        if (livesManager.Lives > 0 && canContinue)
        {
            continueButton.SetActive(true);
            continueDelay = Time.time + 5;
        }
        if (newHighScore)
        {
            levelScore.text = "New High Score: " + currentScore.ToString();
            if (GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated)
            {
                GooglePlaySR.instance.UploadGoogleScore((int)highScore);
            }
        }
        else
        {
            levelScore.text = "Score: " + currentScore.ToString();
        }
        //Update Civilian Text
        civilianSavesTextGameOver.text = "Saves: " + CharacterList.instance.saves.ToString();
        thePlayer.EndGame();
        // The longer 9.5 second wait gives the continue window time to run out before the
        // game-over screen.
        yield return myTime.WaitForSeconds(9.5f);
        rClock.paused = true;
        skipButton.SetActive(false);
        gameOverScreen.SetActive(true);
    }
    public void BaseHurt()
    {
        baseAnim.SetTrigger("Minus_t");
        // Health blocks are removed from the highest index down, and the game ends when the last
        // one, index 0, is gone.
        baseHealth[healthIndex].gameObject.SetActive(false);
        healthIndex--;
        if (healthIndex < 0)
        {
            StartCoroutine("DefeatedAliveCo");
            gameOverMessage.text = "Your base was overrun";
            rClock.paused = true;
        }
    }
    public void BaseHeal()
    {
        // Healing stops at the top block, so healthIndex never passes baseHealth.Length - 1.
        if (healthIndex < baseHealth.Length - 1)
        {
            baseAnim.SetTrigger("Add_t");
            healthIndex++;
            baseHealth[healthIndex].gameObject.SetActive(true);
        }
    }
    public void LoseLife()
    {
        foreach (Text item in currentLives)
        {
            item.text = livesManager.Lives.ToString();
        }
    }
    public void TimeToLife()
    {
        timeToNextLife.text = livesManager.RemainingTimeString;
    }    
    #region Social Controls
    public void ShareMenuOptions(bool _closeSettings)
    {
        // When opened from settings, the settings panel is toggled closed before the share menu
        // toggles.
        if (_closeSettings == true)
        {
            SettingsOpen();
        }
        shareMenu.SetBool("isActive_b", !shareMenu.GetBool("isActive_b"));
    }
    public void ShowGameCenter()
    {
        // Signed-in players send their score, open the leaderboard and toggle settings; others get
        // a sign-in request instead.
        if (GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated)
        {
            GooglePlaySR.instance.UploadGoogleScore((int)highScore);
            GooglePlaySR.instance.ShowLeaderboard();
            settingsOptions.SetBool(SETTINGS_OPEN, !settingsOptions.GetBool(SETTINGS_OPEN));
        }
        else
        {
            GooglePlaySR.instance.SignIn();
        }
    }

    public void SocialFaceBook()
    {
        Application.OpenURL("https://www.facebook.com/daltario/");
    }
    public void SocialTwitter()
    {
        Application.OpenURL("https://twitter.com/daltaRio");
    }
    public void SocialInstagram()
    {
        Application.OpenURL("https://www.instagram.com/belriro/");
    }

    public void RateUs()
    {
        Application.OpenURL("market://details?id=com.BelriRo.SurvivorsRush");
    }
    public void ShowLeaderboards()
    {
        if (GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated)
        {
            GooglePlaySR.instance.ShowLeaderboard();
        }
    }
    #endregion
}
