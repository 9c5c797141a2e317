// The player does Unity's part for the scripts in src/: Unity builds each scene from its scene file,
// sets the inspector fields and runs the frames. Scene files are not written here, so the player
// builds the four scenes in code on the stand-in engine, plays typed actions as a user's drags and
// clicks, and prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    // The controls of the scene now shown; null where it has none.
    public static Slider sizeSlider, delaySlider;
    public static Text sizeLabel, delayLabel, statusBar;
    public static ChooseMenu chooseMenu;
    public static BackToMenuScript backToMenu;
    static GameObject prefab;

    public static void Main()
    {
        AddScenes();
        SceneManager.LoadScene("MainMenuScene");
        Engine.RunFrame();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Act(line.Trim());
        }
    }

    public static void AddScenes()
    {
        SceneManager.AddToBuildSettings("MainMenuScene", BuildMainMenu);
        SceneManager.AddToBuildSettings("BubbleSortScene", BuildSortScene<BubbleSortScript, BSStatusBarScript>);
        SceneManager.AddToBuildSettings("QuickSortScene", BuildSortScene<QuickSortScript, QSStatusBarScript>);
        SceneManager.AddToBuildSettings("MergeSortScene", BuildSortScene<MergeSortScript, MSStatusBarScript>);
    }

    static void BuildMainMenu()
    {
        Enter("MainMenuScene");
        (sizeSlider, sizeLabel) = AddSlider<SizeSliderScript>(1, 500, true, 100, "Array size: 100");
        (delaySlider, delayLabel) = AddSlider<DelaySliderScript>(0, 1, false, 0.01f, "Delay: 0.01");
        chooseMenu = new GameObject().AddComponent<ChooseMenu>();
    }

    static (Slider, Text) AddSlider<TScript>(float min, float max, bool wholeNumbers, float value, string label)
        where TScript : MonoBehaviour, new()
    {
        Slider slider = new GameObject().AddComponent<Slider>();
        slider.minValue = min;
        slider.maxValue = max;
        slider.wholeNumbers = wholeNumbers;
        slider.value = value;
        Text text = new GameObject().AddComponent<Text>();
        text.text = label;
        TScript script = new GameObject().AddComponent<TScript>();
        SetField(script, "_slider", slider);
        SetField(script, "_sliderText", text);
        return (slider, text);
    }

    static void BuildSortScene<TSorter, TStatusBar>()
        where TSorter : MonoBehaviour, new()
        where TStatusBar : MonoBehaviour, new()
    {
        Enter(typeof(TSorter).Name.Replace("Script", "Scene"));
        // The bar that the sorter copies; it has no art.
        prefab = new GameObject();
        prefab.AddComponent<SpriteRenderer>();
        TSorter sorter = new GameObject().AddComponent<TSorter>();
        SetField(sorter, "prefab", prefab);
        // The sorter's comment: height 10 gives 1080.
        SetField(sorter, "height", 10);
        statusBar = new GameObject().AddComponent<Text>();
        TStatusBar bar = new GameObject().AddComponent<TStatusBar>();
        SetField(bar, "sorttype", sorter.gameObject);
        SetField(bar, "statusbar", statusBar);
        backToMenu = new GameObject().AddComponent<BackToMenuScript>();
    }

    static void Enter(string sceneName)
    {
        Console.WriteLine($"Scene: {sceneName}");
        sizeSlider = delaySlider = null;
        sizeLabel = delayLabel = statusBar = null;
        chooseMenu = null;
        backToMenu = null;
    }

    // Sets an inspector field, public or [SerializeField], as Unity's scene loader does.
    static void SetField(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// The bars of the current scene from left to right.
    /// </summary>
    public static Transform[] Bars()
    {
        return UnityEngine.Object.FindObjectsOfType<SpriteRenderer>().Select(s => s.transform)
            .Where(t => t.gameObject != prefab).OrderBy(t => t.position.x).ToArray();
    }

    /// <summary>
    /// Plays one action as the user would, then runs frames: in a sort scene until the sort ends,
    /// elsewhere one.
    /// </summary>
    public static void Act(string action)
    {
        string[] words = action.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && (words[0] == "size" || words[0] == "delay"))
        {
            Slider slider = words[0] == "size" ? sizeSlider : delaySlider;
            if (slider == null)
            {
                Refuse($"there is no {words[0]} slider here");
                return;
            }
            if (!float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
            {
                Refuse($"'{words[1]}' is not a number");
                return;
            }
            slider.value = value;
            Console.WriteLine(words[0] == "size" ? sizeLabel.text : delayLabel.text);
        }
        else if (action == "BubbleSort" || action == "QuickSort" || action == "MergeSort")
        {
            if (chooseMenu == null)
            {
                Refuse($"there is no {action} button here");
                return;
            }
            // A button calls the method named in its click event, as Unity's buttons do.
            typeof(ChooseMenu).GetMethod(action).Invoke(chooseMenu, null);
        }
        else if (action == "back")
        {
            if (backToMenu == null)
            {
                Refuse("there is no back button here");
                return;
            }
            backToMenu.BackToMenu();
        }
        else
        {
            Refuse($"'{action}' is not an action");
            return;
        }
        RunFrames();
    }

    static void Refuse(string why)
    {
        string actions = chooseMenu != null ? "size N, delay X, BubbleSort, QuickSort, MergeSort" : "back";
        Console.WriteLine($"{why}; actions here: {actions}, quit");
    }

    static void RunFrames()
    {
        Engine.RunFrame();
        string shown = null;
        while (statusBar != null)
        {
            string status = statusBar.text.Split('\n')[0];
            if (status != shown)
            {
                shown = status;
                Console.WriteLine(statusBar.text);
            }
            if (status == "Sorted!" || status == "ERROR")
            {
                Console.WriteLine("Bars: " + string.Join(" ", Bars().Select(t => t.localScale.y)));
                return;
            }
            Engine.RunFrame();
        }
    }
}
