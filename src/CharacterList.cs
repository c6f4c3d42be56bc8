using UnityEngine;

/// <summary>
/// The Character List is in charge of storing what player characters are unlocked, and saved. It also will run the function
/// if a new character is sucessfully unlocked, and checks for restarting the game so everything can be released.
/// </summary>

public class CharacterList : MonoBehaviour
{
    public static CharacterList instance; // Static reference for class

    public int saves; // The number of saves the player currently has

    public int newCharacterCost = 25; // The amount it costs to release a new character worth of saves

    string _selectedCharacter; // A string for the character needing to be unlocked

    public System.Collections.Generic.List<Characters> characters = new System.Collections.Generic.List<Characters>(); // The list of characters

    /// <summary>
    /// Kept across scene loads. A later duplicate is marked as well but is destroyed immediately,
    /// so the first instance remains.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(gameObject); // Do not destroy on load

        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        if (PlayerPrefs.HasKey("CivSaves")) // Checks if the playerprefs have civ saves, and saves the value
        {
            // Saves are stored as a string and parsed with int.Parse.
            // CharacterSelection.UnlockWithPoints writes the same key in the same form.
            saves = int.Parse(PlayerPrefs.GetString("CivSaves"));
        }
    }

    void Start()
    {
        DailyRewardManager.instance.GetTimes(true); // Gets todays date
    }

    public void GameHasBeenRestarted()
    {
        if (PlayerPrefs.HasKey(LoadingScene.FIRST_RUN)) // Checks if it is the first time the game has run
        {
            PlayerPrefs.DeleteKey(LoadingScene.FIRST_RUN); // Remove the first run key
        }
    }

    public void UnlockCharacter(string characterName)
    {
        // Maps store product ids to display names. These names must match Characters.Name and the
        // names in CharacterSelection.
        switch (characterName)
        {
            case "com.belriro.survivorrush.merc":
                _selectedCharacter = "The Merc";
                break;
            case "com.belriro.survivorrush.commando":
                _selectedCharacter = "The Commando";
                break;
            case "com.belriro.survivorrush.survivor":
                _selectedCharacter = "The Survivor";
                break;
            case "com.belriro.survivorrush.biker":
                _selectedCharacter = "The Biker";
                break;
            case "com.belriro.survivorrush.grunt":
                _selectedCharacter = "The Grunt";
                break;
            case "com.belriro.survivorrush.scout":
                _selectedCharacter = "The Scout";
                break;
            case "com.belriro.survivorrush.hunter":
                _selectedCharacter = "The Hunter";
                break;
            // An unrecognised id leaves _selectedCharacter as it was after the previous call.
            default:
                break;
        }
        foreach(Characters item in characters)
        {
            if(item.Name == _selectedCharacter)
            {
                item.Unlocked = true;
                PlayerPrefs.SetString(item.Name, "Unlocked");

                // Null outside the selection screen; the unlock is still stored in that case.
                if (CharacterSelection.instance != null)
                {
                    CharacterSelection.instance.lockButton.gameObject.SetActive(false);
                    CharacterSelection.instance.selectButton.gameObject.SetActive(true);
                }
            }
        }
    }
}

/// <summary>
/// The structure for the List of Characters. Names the character and whether it is unlocked
/// </summary>
[System.Serializable]
public class Characters
{
    public string Name;
    public bool Unlocked;

    public Characters(string cName,bool cUnlock)
    {
        Name = cName;
        Unlocked = cUnlock;
    }
}
