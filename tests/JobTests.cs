/*
 * Drives the engine directly through the player's scene table. xUnit builds a new instance for
 * each test, and the constructor puts back the statics that outlive a scene: time scale, pause
 * flag and mouse position. Each test then loads one scene with Load, advances time with Run, Press
 * and Step, and checks what is active through GameObject.Find. Every frame is 1/60 s, so Run(1f)
 * is 60 frames.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

// One test a job: each loads its scene from the player's scene table and runs the frames.
public class JobTests
{
    /// <summary>
    /// Time.elapsed is not reset and keeps growing across tests. Objects and coroutines are cleared
    /// by the scene load in Load.
    /// </summary>
    public JobTests()
    {
        Engine.scenes = Scenes.table;
        Time.timeScale = 1f;
        PauseMenu.GameIsPaused = false;
        Input.mousePosition = new Vector3(0, 0, 0);
    }

    static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        // A single frame performs the load: RunFrame clears objects and coroutines, runs the
        // builder, then calls Start on each active script.
        Engine.RunFrame(1f / 60f);
    }

    static void Run(float seconds)
    {
        // Runs while frame is below seconds * 60. For example, Run(0.5f) is 30 frames and Run(3f)
        // is 180.
        for (int frame = 0; frame < seconds * 60; frame++)
        {
            Engine.RunFrame(1f / 60f);
        }
    }

    static void Press(KeyCode key)
    {
        Engine.PressKey(key);
        // The key is down for exactly this one frame, because RunFrame clears keysDown at its end.
        Engine.RunFrame(1f / 60f);
    }

    // A click half a second into a one-second fade (the scene opening, or a line that ends the scene or
    // closes the eyes): it must change nothing.
    static void ClickDuringFade()
    {
        Run(0.5f);
        Press(KeyCode.Mouse0);
    }

    static void Click(string button)
    {
        // Listeners run at once, with no frame, so effects made directly in them can be asserted
        // right after. Anything done in Update or a coroutine needs a Run first.
        GameObject.Find(button).GetComponent<Button>().onClick.Invoke();
    }

    // A click (of the mouse, or on a named button), then time for the line to type out and a fade to end.
    static void Step(string click)
    {
        if (click == "click")
        {
            Press(KeyCode.Mouse0);
        }
        else
        {
            Click(click);
        }
        Run(3f);
    }

    // Still the scene before, a tenth of a second early; the next one a tenth after.
    static void LoadsAfter(float seconds, int scene)
    {
        // For LoadsAfter(1f, 1), the scene must still differ at 0.9 s and be 1 at 1.1 s, so the
        // load lands within a tenth of a second of the expected time.
        Run(seconds - 0.1f);
        Assert.NotEqual(scene, Engine.scene);
        Run(0.2f);
        Assert.Equal(scene, Engine.scene);
    }

    static bool Shown(string name)
    {
        // Find matches only active objects, so an inactive or destroyed object is not Shown.
        return GameObject.Find(name) != null;
    }

    static string Text(string name)
    {
        // Throws NullReferenceException when the object is inactive or gone.
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    [Fact]
    public void TitleTypesOutAndShowsPlayAndExitAfterOneSecond()
    {
        Load(0);
        Run(0.9f);
        // None of the three shows at 0.9 s. By 1.1 s both buttons must be active, and 1.5 s later
        // the title text must be fully typed.
        Assert.False(Shown("playButton") || Shown("exitButton") || Shown("menuText"));
        Run(0.2f);
        Assert.True(Shown("playButton") && Shown("exitButton"));
        Run(1.5f);
        Assert.Equal("lost in myself", Text("menuText"));
    }

    [Fact]
    public void PlayHidesTheTitleAndLoadsTheWarningAfterTheFade()
    {
        Load(0);
        Run(2.5f);
        Click("playButton");
        Assert.False(Shown("menuText") || Shown("playButton"));
        // The fade's Fade bool is set by the click itself. The warning scene follows one second
        // later.
        Assert.True(GameObject.Find("fade").GetComponent<Animator>().GetBool("Fade"));
        LoadsAfter(1f, 1);
    }

    [Fact]
    public void ExitHidesTheButtonsAndQuitsAfterOneSecond()
    {
        bool quit = false;
        Action onQuit = () => quit = true;
        // Removed again before the last assert, so a Quit in a later test does not reach this
        // local.
        Application.quitting += onQuit;
        Load(0);
        Run(2.5f);
        Click("exitButton");
        Assert.False(Shown("menuText") || Shown("playButton") || Shown("exitButton"));
        Run(0.9f);
        Assert.False(quit);
        Run(0.2f);
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void ContinueLoadsTheMorningStoryWithItsFirstLine()
    {
        Load(1);
        // Load already ran one frame, so Warning's Start has run before this click.
        Click("continueText");
        Assert.False(Shown("warningText") || Shown("continueText"));
        Run(3f);
        Assert.Equal(2, Engine.scene);
        // After 3 s the morning story is loaded and its first line fully typed.
        Assert.Equal("The alarm rings.\n", Text("storyDialogue"));
    }

    [Fact]
    public void MorningStoryTypesLinesShowsItsImagesAndChoicesAndReachesEachEnd()
    {
        Load(2);
        ClickDuringFade();
        Run(3f);
        Press(KeyCode.Mouse0);
        // The click clears the current line at once. The next line then types in over time: partly
        // after 0.5 s, fully after 1.5 s.
        Assert.Equal("", Text("storyDialogue"));
        Run(0.5f);
        Assert.Equal("You reach", Text("storyDialogue").Trim());
        Run(1f);
        Assert.Equal("You reach for your phone.\n", Text("storyDialogue"));
        Assert.True(Shown("imageLockScreen"));
        Assert.Equal("Get up", Text("choiceAText"));
        Assert.Equal("Stay in bed", Text("choiceBText"));
        // A mouse click while choices show must not advance the story.
        Step("click");
        Assert.Equal("You reach for your phone.\n", Text("storyDialogue"));
        Assert.True(Shown("choiceA") && Shown("choiceB"));
        // Picking "Stay in bed" hides both choices and the lock screen and brings up imageYoutube.
        Step("choiceB");
        Assert.False(Shown("choiceA") || Shown("choiceB") || Shown("imageLockScreen"));
        Assert.True(Shown("imageYoutube"));
        Step("click");
        Assert.False(Shown("imageYoutube"));
        Step("click");
        Assert.False(Shown("panel"));
        // This path ends with the story back at its first line in scene 2.
        Step("choiceA");
        Assert.Equal(2, Engine.scene);
        Assert.Equal("The alarm rings.\n", Text("storyDialogue"));
        // A second pass, ending in choiceB, reaches BadEnd at build index 4.
        foreach (string click in new[] { "click", "choiceB", "click", "click", "choiceB" })
        {
            Step(click);
        }
        Assert.Equal(4, Engine.scene);
        // A fresh load then takes the "Get up" path to the scene's last line.
        Load(2);
        Run(3f);
        foreach (string click in new[] { "click", "choiceA" })
        {
            Step(click);
        }
        // This click on the last line starts the closing fade. The click in the fade is ignored,
        // and Scene2 (index 3) must load one second after the first click.
        Press(KeyCode.Mouse0);
        ClickDuringFade();
        LoadsAfter(0.5f, 3);
    }

    [Fact]
    public void GoodPathShowsPolaroidsAndOutsidePlaysRainAndEndsInTheCredits()
    {
        Load(3);
        ClickDuringFade();
        Run(3f);
        Step("click");
        Assert.True(Shown("imagePolaroids"));
        Step("click");
        Assert.False(Shown("imagePolaroids"));
        Step("click");
        Assert.True(Shown("imageOutside"));
        Step("choiceA");
        // Choosing choiceA starts the rain on the scripts' AudioSource.
        Assert.True(GameObject.Find("scripts").GetComponent<AudioSource>().isPlaying);
        Step("click");
        Assert.False(Shown("imageOutside"));
        Press(KeyCode.Mouse0);
        ClickDuringFade();
        Run(3f);
        Assert.False(Shown("panel"));
        Press(KeyCode.Mouse0);
        // A click here hides the dialogue. It stays hidden through the next step and returns with
        // the closing line only after two more seconds.
        Assert.False(Shown("storyDialogue"));
        Step("click");
        Assert.False(Shown("storyDialogue"));
        Run(2f);
        Assert.Equal("You are not lost anymore.\n", Text("storyDialogue"));
        Press(KeyCode.Mouse0);
        ClickDuringFade();
        LoadsAfter(0.5f, 5);
    }

    [Fact]
    public void BadEndPlaysRainAndEndsInTheCredits()
    {
        Load(4);
        ClickDuringFade();
        Run(3f);
        // BadEnd's panel starts hidden and appears only after the first click.
        Assert.False(Shown("panel"));
        Step("click");
        Assert.True(Shown("panel"));
        Step("choiceB");
        Assert.True(GameObject.Find("scripts").GetComponent<AudioSource>().isPlaying);
        Step("click");
        Assert.False(Shown("storyDialogue"));
        Run(2.5f);
        Press(KeyCode.Mouse0);
        ClickDuringFade();
        LoadsAfter(0.5f, 5);
    }

    [Fact]
    public void CreditsReturnToTheTitleAfterFiveSecondsAndTheFade()
    {
        Load(5);
        // Credits must hand back to the title between 5.9 and 6.1 s after loading.
        LoadsAfter(6f, 0);
    }

    [Fact]
    public void EscapePausesTheStoryAndExitToMenuLetsTheNextGamePause()
    {
        Load(2);
        Press(KeyCode.Escape);
        Assert.True(Shown("pauseMenu"));
        Run(2f);
        // While paused the first line does not type. After unpausing, it types in full within 2 s.
        Assert.Equal("", Text("storyDialogue"));
        Press(KeyCode.Escape);
        Assert.False(Shown("pauseMenu"));
        Run(2f);
        Assert.Equal("The alarm rings.\n", Text("storyDialogue"));
        Press(KeyCode.Escape);
        Click("exitToMenu");
        // The click only requests the title load. This frame carries it out.
        Engine.RunFrame(1f / 60f);
        Assert.Equal(0, Engine.scene);
        // Requires exitToMenu to leave the time scale at 1 and pausing possible again in the next
        // story.
        Assert.Equal(1f, Time.timeScale);
        Load(2);
        Press(KeyCode.Escape);
        Assert.True(Shown("pauseMenu"));
    }

    [Fact]
    public void BackgroundFollowsTheMouseScaledByModifier()
    {
        Load(0);
        GameObject background = GameObject.Find("background");
        Vector3 start = background.transform.position;
        // The top-right corner is viewport point (1, 1). After one frame the background must have
        // moved by exactly the modifier on x and on y, 0.5 with the value set in Scenes.
        Input.mousePosition = new Vector3(Screen.width, Screen.height, 0);
        Engine.RunFrame(1f / 60f);
        float modifier = background.GetComponent<CameraScript>().modifier;
        Assert.Equal(start.x + modifier, background.transform.position.x);
        Assert.Equal(start.y + modifier, background.transform.position.y);
    }
}
