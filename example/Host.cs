using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part of Unity: registers the scenes, loads Game, turns typed commands into input and
/// frames, and prints the screen.
/// </summary>
public static class Host
{
    public const string Commands = "commands: wait S, click NAME, hold left S, hold right S, key escape";

    public static void Launch()
    {
        FrameDriver.Quit = false;
        SceneManager.Register("Game", GameScene.Build);
        // The character screen is engine content that the scripts do not hold: a blank placeholder.
        SceneManager.Register("Character", () => { });
        SceneManager.LoadScene("Game");
        // The first frame loads the scene, the second starts it.
        FrameDriver.Step();
        FrameDriver.Step();
    }

    /// <summary>
    /// Runs one command; false when it is not one.
    /// </summary>
    public static bool Do(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.FirstOrDefault();
        string argument = words.Skip(1).FirstOrDefault();
        bool timed = float.TryParse(words.LastOrDefault(), NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds);
        if (verb == "wait" && words.Length == 2 && timed)
        {
            FrameDriver.Run(seconds);
        }
        else if (verb == "click" && words.Length == 2)
        {
            Button button = GameObject.Find(argument)?.GetComponent<Button>();
            if (button == null || !button.interactable)
            {
                Console.WriteLine(argument + " can't be clicked now");
                return true;
            }
            // A click is handled within a frame.
            button.onClick.Invoke();
            FrameDriver.Step();
        }
        else if (verb == "hold" && words.Length == 3 && timed && (argument == "left" || argument == "right"))
        {
            Input.Hold(new Vector3(Screen.width * (argument == "left" ? 0.25f : 0.75f), Screen.height / 2f, 0));
            FrameDriver.Run(seconds);
            Input.Release();
            FrameDriver.Step();
        }
        else if (verb == "key" && argument == "escape" && words.Length == 2)
        {
            Input.Press(KeyCode.Escape);
            FrameDriver.Step();
        }
        else
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The game state, the craft's x and tilt, every active Text and Image fill, and the active
    /// buttons, marked "(off)" when not interactable.
    /// </summary>
    public static string Screenshot()
    {
        string screen = "[" + SceneManager.GetActiveScene().name + "]";
        if (GameManager.Instance != null)
        {
            screen += " " + GameManager.Instance.GameState;
        }
        if (PlayerController.Instance != null)
        {
            Transform craft = PlayerController.Instance.transform;
            float tilt = craft.eulerAngles.z > 180 ? craft.eulerAngles.z - 360 : craft.eulerAngles.z;
            screen += string.Format(CultureInfo.InvariantCulture, " | craft x {0:0.0} tilt {1:0.0}", craft.position.x, tilt);
        }
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            screen += "\n  " + text.name + ": " + text.text;
        }
        foreach (var image in UnityEngine.Object.FindObjectsOfType<Image>())
        {
            screen += "\n  " + image.name + " fill: " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
        }
        var buttons = UnityEngine.Object.FindObjectsOfType<Button>().Select(b => b.interactable ? b.name : b.name + "(off)");
        return screen + "\n  buttons: " + string.Join(" ", buttons);
    }
}
