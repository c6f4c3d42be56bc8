using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Playables;

/// <summary>
/// The Character Selection is in charge of setting up information on the classes and character info.
/// It is in charge of picking the current player
/// </summary>

public class CharacterSelection : MonoBehaviour
{
    #region Private Variables
    public static CharacterSelection instance; // Static reference for class

    [Tooltip("Total number of released characters")]
    public int releasedCharacters; // The amount of characters ready to release

    private int index; // index in array

    /// <summary>
    /// Kept apart from index so the character shown last can still be stopped after index has
    /// moved.
    /// </summary>
    private int shownIndex; // index of the character whose camera and dance are playing

    public Text cName; // Text to store class name

    public Text cDescription; // Text to store class description

    public Text unlockInfo; // info on having to unlock character

    public Button selectButton; // Button to select current charater

    public Button lockButton; // Button saying it is locked

    public Button savesButton; // Button to unlock with saves

    public Button IAP_Button; // Button to initiate in app purchase

    public PlayableDirector[] characterCamaras; // Playable director, adding new cameras for characters

    public PlayableDirector[] playerAnimations; // Playable controller for current characters

    public PlayableDirector[] selectedAnimations; // Playable director for selected characters

    /// <summary>
    /// Must match Characters.Name and the names used by CharacterList.UnlockCharacter. The order is
    /// parallel to descriptions and to the director arrays.
    /// </summary>
    string[] names = new string[8] { "The Ranger", "The Merc", "The Commando", "The Survivor", "The Biker", "The Grunt", "The Scout", "The Hunter" }; // The names of the characters

    string[] descriptions = new string[8] { "Weapon: 9mm Pistol\nDamage: Low", "Weapon: Shotgun\nDamage: High", "Weapon: M4 Rifle\nDamage: Med", "Weapon: Desert Eagle\nDamage: High",
                                            "Weapon: Revolver\nDamage: High", "Weapon: Grenade Launcher\nDamage: Very High", "Weapon: Striker Shotgun\nDamage: Med", "Weapon: .45 Handgun\nDamage: Med" }; // The descriptions of the characters
    #endregion

    #region Monobehaviors
    void Awake()
    {
        instance = this; // Set the static reference
    }

    void Start()
    {
        // At start index and shownIndex are both 0, so the same director is stopped and then
        // played.
        NextCharacterSetup(); // Set the initial camera for the first character
        savesButton.onClick.AddListener(UnlockWithPoints); // set unlock with points listener
        selectButton.onClick.AddListener(() => StartCoroutine(SelectCharacter())); // set select character listener
    }

    void Update()
    {
        if (SelectionScreenMobile.instance.SwipeLeft) // If the screen is swiped left
        {
            // Wraps to the start: with 5 released characters, index 4 goes to 0.
            if (index < releasedCharacters - 1)
                index++; // Add index
            else
                index = 0; // Reset index

            NextCharacterSetup(); // setup next character
        }
        if (SelectionScreenMobile.instance.SwipeRight) // If the screen is swiped right
        {
            // Wraps to the end: index 0 goes to releasedCharacters - 1.
            if (index > 0)
                index--; // Lower the index
            else
                index = releasedCharacters - 1; // move index to the end

            NextCharacterSetup(); // setup next character
        }
    }
    #endregion

    /// <summary>
    /// Cycles the cameras and animations for selection and display of the character info
    /// </summary>
    public void NextCharacterSetup()
    {
        characterCamaras[shownIndex].Stop(); // Stop current camera position
        playerAnimations[shownIndex].Stop(); // Stop current characters dance
        shownIndex = index;

        characterCamaras[index].Play(); // Play next camera
        playerAnimations[index].Play(); // play next characters dance

        cName.text = names[index]; // Set new current player
        cDescription.text = descriptions[index]; // Set current players description

        // Saves still needed: with a cost of 25 and 18 saves, 7 remain.
        int coinCost = CharacterList.instance.newCharacterCost - CharacterList.instance.saves; // get the amount of saves to unlc. character
        foreach (Characters item in CharacterList.instance.characters) // Go through the list of character
        {
            if (item.Name == names[index]) // Check if the character is unlocked
            {
                if (item.Unlocked) // If unlocked, enable the button
                {
                    selectButton.gameObject.SetActive(true);
                    lockButton.gameObject.SetActive(false);
                }
                else // If not unlocked, enable unlock information
                {
                    selectButton.gameObject.SetActive(false);
                    lockButton.gameObject.SetActive(true);

                    // Checked before coinCost, so a zero or negative coinCost never reaches the
                    // text below.
                    if (CharacterList.instance.saves >= CharacterList.instance.newCharacterCost) // Can unlock with points
                    {
                        unlockInfo.text = "Unlock \n" + item.Name;
                        savesButton.gameObject.SetActive(true);
                        IAP_Button.gameObject.SetActive(false);
                    }
                    else if (coinCost > 1) // More than 1 save still needed
                    {
                        unlockInfo.text = "Find " + coinCost.ToString() + " more Survivors to unlock for free, or Unlock now for $0.99";
                        savesButton.gameObject.SetActive(false);
                        IAP_Button.gameObject.SetActive(true);
                    }
                    else // only 1 save
                    {
                        // Singular wording for the case where coinCost is exactly 1.
                        unlockInfo.text = "Find " + coinCost.ToString() + " more Survivor to unlock for free, or Unlock now for $0.99";
                        savesButton.gameObject.SetActive(false);
                        IAP_Button.gameObject.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs the animation for the character, and sets off the selection of the character before loading the scene
    /// </summary>
    public IEnumerator SelectCharacter()
    {      
        // Saved before the animation so that the loaded scene can read the chosen character.
        PlayerPrefs.SetString(GameManager.CURRENT_PLAYER, names[index]); // Save the master character for current use

        PlayerPrefs.SetString("Restart", "Y");

        playerAnimations[index].Stop(); // Stop the character dancing
        selectedAnimations[index].Play(); // play the characters selection

        // duration is a double in seconds, and the scene only loads once it has elapsed.
        yield return new WaitForSeconds((float)selectedAnimations[index].duration); // wait for the animation to finish
        FindObjectOfType<bl_SceneLoader>().LoadLevel("Desert"); // Load the game scene
    }

    public void UnlockWithPoints()
    {
        // Checked again because the saves button can be clicked independently of the display
        // state.
        if (CharacterList.instance.saves >= CharacterList.instance.newCharacterCost) // Has the player got enough saves
        {
            CharacterList.instance.saves -= CharacterList.instance.newCharacterCost; // take saves from the count
            // Written as a string to match how CharacterList parses it in Awake.
            PlayerPrefs.SetString("CivSaves", CharacterList.instance.saves.ToString()); // save the new saves amount

            foreach (Characters item in CharacterList.instance.characters)
            {
                if (item.Name == names[index])
                {
                    item.Unlocked = true; // Set the item to unlocked
                    lockButton.gameObject.SetActive(false); // Turn off unlock button
                    selectButton.gameObject.SetActive(true); // Turn on select button
                    PlayerPrefs.SetString(item.Name, "Unlocked"); // Save the unlocked character
                }
            }

            FindObjectOfType<PlayAd>().CloseIAP(); // close the store
        }
    }
}
