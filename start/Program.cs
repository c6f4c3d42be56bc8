using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

/// <summary>
/// The start, doing the host's part: loads the prefs and the first scene and runs its first frame, then runs the
/// commands read from standard input, one a line, each echoed first. What the game logs is printed as it happens.
/// </summary>
public static class Program
{
    const string Usage = "commands: press NAME | key KEY [SECONDS] | swipe up|down|left|right | wait SECONDS | show | focus on|off | quit";

    /// <summary>
    /// The screen centre, where a swipe starts.
    /// </summary>
    static readonly Vector3 ScreenCentre = new Vector3(960, 540, 0);

    /// <summary>
    /// Options: --scene NAME (default Loading), --seed N (default 0), --prefs FILE (default prefs.txt).
    /// </summary>
    public static void Main(string[] args)
    {
        string scene = "Loading";
        int seed = 0;
        string prefs = "prefs.txt";
        for (int index = 0; index + 1 < args.Length; index += 2)
        {
            switch (args[index])
            {
                case "--scene":
                    scene = args[index + 1];
                    break;
                case "--seed":
                    seed = int.Parse(args[index + 1]);
                    break;
                case "--prefs":
                    prefs = args[index + 1];
                    break;
            }
        }
        UnityEngine.Random.InitState(seed);
        PlayerPrefs.Load(prefs);
        Scenes.Register();
        Engine.LoadScene(scene);
        Engine.Step();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (line.Trim() == "quit")
            {
                break;
            }
            Execute(line);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Runs one command: press NAME, key KEY [SECONDS], swipe DIRECTION, wait SECONDS, show, focus on|off.
    /// </summary>
    public static void Execute(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        string[] keyAndTime = argument.Split(' ', 2);
        KeyCode key;
        float seconds;
        switch (words.Length > 0 ? words[0] : "")
        {
            case "press":
                Press(argument);
                break;
            case "key" when Enum.TryParse(keyAndTime[0], out key):
                // Held for one frame, or for SECONDS when given; only the first frame sees it go down.
                Input.HoldKey(key);
                Engine.Step();
                if (keyAndTime.Length > 1 && float.TryParse(keyAndTime[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                {
                    Engine.Run(seconds - Time.deltaTime);
                }
                Input.ReleaseKey(key);
                break;
            case "swipe" when argument == "up" || argument == "down" || argument == "left" || argument == "right":
                Swipe(argument);
                break;
            case "wait" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds):
                Engine.Run(seconds);
                break;
            case "show":
                Show();
                break;
            case "focus" when argument == "on" || argument == "off":
                Engine.SendToAll("OnApplicationFocus", argument == "on");
                Engine.Step();
                break;
            default:
                Console.WriteLine(Usage);
                break;
        }
    }

    /// <summary>
    /// Clicks the active button of that name if it is interactable, else says why not; then runs one frame.
    /// An exception from a listener is logged by the event, and the loop goes on.
    /// </summary>
    static void Press(string name)
    {
        Button button = null;
        foreach (Button candidate in UnityEngine.Object.FindObjectsOfType<Button>())
        {
            if (candidate.gameObject.name == name)
            {
                button = candidate;
            }
        }
        if (button == null)
        {
            Console.WriteLine("no active button " + name);
        }
        else if (!button.IsInteractable())
        {
            Console.WriteLine(name + " is not interactable");
        }
        else
        {
            button.onClick.Invoke();
        }
        Engine.Step();
    }

    /// <summary>
    /// Drags the mouse from the screen centre 300 px in the direction, 100 px a frame, then lets go.
    /// </summary>
    static void Swipe(string direction)
    {
        Vector3 step = direction == "up" ? new Vector3(0, 100, 0)
            : direction == "down" ? new Vector3(0, -100, 0)
            : direction == "left" ? new Vector3(-100, 0, 0)
            : new Vector3(100, 0, 0);
        Vector3 position = ScreenCentre;
        Input.SetMouse(true, position);
        Engine.Step();
        for (int frame = 0; frame < 3; frame++)
        {
            position = position + step;
            Input.SetMouse(true, position);
            Engine.Step();
        }
        Input.SetMouse(false, position);
        Engine.Step();
    }

    /// <summary>
    /// Prints the screen as text: each active text, each active animator's true bools, each playing timeline, and
    /// where the player, the enemies, the civilians, the pickups and the thrown knives are.
    /// </summary>
    static void Show()
    {
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            Console.WriteLine(text.gameObject.name + ": " + text.text);
        }
        foreach (Animator animator in UnityEngine.Object.FindObjectsOfType<Animator>())
        {
            string bools = string.Join(", ", animator.TrueBools);
            if (bools != "")
            {
                Console.WriteLine(animator.gameObject.name + ": " + bools);
            }
        }
        foreach (PlayableDirector director in UnityEngine.Object.FindObjectsOfType<PlayableDirector>())
        {
            if (director.state == PlayState.Playing)
            {
                Console.WriteLine("playing: " + director.gameObject.name);
            }
        }
        foreach (PlayerController player in UnityEngine.Object.FindObjectsOfType<PlayerController>())
        {
            ShowPosition("player", player.gameObject);
        }
        foreach (EnemyController enemy in UnityEngine.Object.FindObjectsOfType<EnemyController>())
        {
            ShowPosition("enemy", enemy.gameObject);
        }
        foreach (CivilianRunAway civilian in UnityEngine.Object.FindObjectsOfType<CivilianRunAway>())
        {
            ShowPosition("civilian", civilian.gameObject);
        }
        foreach (Transform item in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            if (item.gameObject.CompareTag("AmmoBox") || item.gameObject.CompareTag("KnifePickup"))
            {
                ShowPosition(item.gameObject.tag, item.gameObject);
            }
        }
        foreach (BulletController knife in UnityEngine.Object.FindObjectsOfType<BulletController>())
        {
            ShowPosition("knifeObject", knife.gameObject);
        }
    }

    /// <summary>
    /// Prints one line: the label and the object's position.
    /// </summary>
    static void ShowPosition(string label, GameObject item)
    {
        Vector3 position = item.transform.position;
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.##}, {2:0.##}, {3:0.##})", label, position.x, position.y, position.z));
    }
}
