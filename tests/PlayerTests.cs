/*
 * Drives the player as a user would and checks what the sort scenes show, reading Player's static
 * controls, the status bar's first line and the bars' heights ordered by x. Most tests act through
 * Player.Act; some load a sort scene directly and step frames with RunUntil to stop it mid-run.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs, played through the player's scenes and the stand-in's frame loop.
/// </summary>
public class PlayerTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test begins in a freshly built main menu;
    /// registering the scenes again only overwrites the same entries, while static fields of the
    /// scripts keep their values.
    /// </summary>
    public PlayerTests()
    {
        Player.AddScenes();
        SceneManager.LoadScene("MainMenuScene");
        Engine.RunFrame();
    }

    /// <summary>
    /// Null in the main menu, which has no status bar.
    /// </summary>
    static string Status() => Player.statusBar?.text.Split('\n')[0];

    /// <summary>
    /// Stops at the first listed status or after 100000 frames (about 1667 s of game time at 1/60 s
    /// each) without failing, so a status that is never reached fails at the assertion that
    /// follows.
    /// </summary>
    static void RunUntil(params string[] statuses)
    {
        for (int frame = 0; frame < 100000 && !statuses.Contains(Status()); frame++)
        {
            Engine.RunFrame();
        }
    }

    [Fact]
    public void SizeDragSetsSizeAndLabel()
    {
        Player.Act("size 12");
        Assert.Equal(12, SizeSliderScript.size);
        Assert.Equal("Array size: 12", Player.sizeLabel.text);
    }

    [Fact]
    public void DelayDragRoundsToTwoDecimalsAndLabelsIt()
    {
        // The slider keeps 0.456, since it does not snap to whole numbers; the rounding to 0.46 is
        // expected of DelaySliderScript.
        Player.Act("delay 0.456");
        Assert.Equal(0.46f, DelaySliderScript.delay);
        Assert.Equal("Delay: 0.46", Player.delayLabel.text);
    }

    [Theory]
    [InlineData("BubbleSort", typeof(BubbleSortScript))]
    [InlineData("QuickSort", typeof(QuickSortScript))]
    [InlineData("MergeSort", typeof(MergeSortScript))]
    public void EachButtonOpensItsSceneWhichSortsTheBars(string button, Type sorterType)
    {
        Player.Act("size 12");
        Player.Act("delay 0");
        Player.Act(button);
        MonoBehaviour sorter = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Single(b => b.GetType() == sorterType);
        int swaps = (int)sorterType.GetField("num_of_swaps").GetValue(sorter);
        float time = (float)sorterType.GetField("time").GetValue(sorter);
        Assert.True(swaps > 0);
        Assert.Equal($"Sorted!\nSwaps: {swaps}\n{time}", Player.statusBar.text);
        float[] heights = Player.Bars().Select(t => t.localScale.y).ToArray();
        Assert.Equal(12, heights.Length);
        Assert.Equal(heights.OrderBy(h => h), heights);
    }

    [Fact]
    public void BackOpensTheMainMenu()
    {
        Player.Act("size 3");
        Player.Act("QuickSort");
        Player.Act("back");
        // One ChooseMenu shows that the sort scene's objects went when the menu loaded.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<ChooseMenu>());
        Assert.Null(Player.statusBar);
    }

    [Theory]
    [InlineData("BubbleSortScene")]
    [InlineData("QuickSortScene")]
    [InlineData("MergeSortScene")]
    public void CheckReportsErrorWhenBarsAreOutOfOrderAndKeepsIt(string scene)
    {
        Player.Act("size 5");
        Player.Act("delay 0");
        SceneManager.LoadScene(scene);
        RunUntil("Checking...");
        Transform[] bars = Player.Bars();
        (bars[0].localScale, bars[1].localScale) = (bars[1].localScale, bars[0].localScale);
        // Swapping the two leftmost heights before the check must give ERROR; waiting only for
        // Sorted! runs the full frame cap while ERROR stays.
        RunUntil("Sorted!");
        Assert.Equal("ERROR", Status());
    }

    [Theory]
    [InlineData("BubbleSortScene")]
    [InlineData("QuickSortScene")]
    [InlineData("MergeSortScene")]
    public void ShuffleCanLeaveTheLastBarInPlace(string scene)
    {
        Player.Act("size 2");
        bool lastInPlace = false;
        for (int run = 0; run < 20 && !lastInPlace; run++)
        {
            SceneManager.LoadScene(scene);
            // This frame builds the new scene; without it RunUntil would return at once on the
            // previous run's status bar, which still reads Sorting....
            Engine.RunFrame();
            RunUntil("Sorting...");
            Transform[] bars = Player.Bars();
            // True when the taller bar is already on the right as sorting starts.
            lastInPlace = bars[1].localScale.y > bars[0].localScale.y;
        }
        Assert.True(lastInPlace);
    }

    [Fact]
    public void StopwatchRunsOnlyWhileSorting()
    {
        Player.Act("size 8");
        Player.Act("delay 0");
        SceneManager.LoadScene("MergeSortScene");
        RunUntil("Sorting...");
        // The time line reads 0 as sorting starts, has moved by the check and keeps that value
        // from the check to Sorted!.
        Assert.EndsWith("\n0", Player.statusBar.text);
        RunUntil("Checking...");
        string timeAtCheck = Player.statusBar.text.Split('\n')[2];
        Assert.NotEqual("0", timeAtCheck);
        RunUntil("Sorted!");
        Assert.Equal(timeAtCheck, Player.statusBar.text.Split('\n')[2]);
    }

    [Theory]
    [InlineData("BubbleSort")]
    [InlineData("QuickSort")]
    [InlineData("MergeSort")]
    public void OneBarSortsWithoutError(string button)
    {
        Player.Act("size 1");
        Player.Act(button);
        Assert.Equal("Sorted!", Status());
        Assert.Single(Player.Bars());
    }

    [Fact]
    public void ActionsThatCannotRunChangeNothing()
    {
        Player.Act("size 7");
        Player.Act("size seven");
        // The size word fails to parse, the main menu has no back button and jump is no action, so
        // each is refused before any frame runs.
        Player.Act("back");
        Player.Act("jump");
        Assert.Equal(7, SizeSliderScript.size);
        Assert.NotNull(Player.chooseMenu);
    }
}
