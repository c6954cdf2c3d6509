/*
 * Reads commands from standard input and drives the engine frame by frame. Main registers the
 * scene table, loads scene 0 and settles it with RunFrames. After that, each input line becomes a
 * key press, a mouse move or a Button click, and frames run again until nothing waits. PrintScreen
 * writes the scene index and a line per active object after every batch of frames. The quit flag,
 * set from Application.quitting, ends both the frame loop and the input loop.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// The start: does the Unity Player's part. Loads scene 0, then reads one command a line, runs the frames
// and prints what the screen shows, until the end of input or the application quits.
public static class Program
{
    /// <summary>
    /// Every frame advances Time by 1/60 s (scaled by Time.timeScale), so 60 frames make one second
    /// and 3600 frames make one minute.
    /// </summary>
    const float FrameTime = 1f / 60f;
    static bool quit;

    public static void Main()
    {
        // Must be set before the first RunFrame, because the pending load is carried out by
        // calling scenes[loadingScene]().
        Engine.scenes = Scenes.table;
        Application.quitting += () => quit = true;
        SceneManager.LoadScene(0);
        RunFrames();
        string command;
        while (!quit && (command = Console.ReadLine()) != null)
        {
            string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // An empty or blank line counts as a click, the same as the word "click".
            if (words.Length == 0 || words[0] == "click")
            {
                Engine.PressKey(KeyCode.Mouse0);
            }
            else if (words[0] == "esc")
            {
                Engine.PressKey(KeyCode.Escape);
            }
            else if (words.Length == 3 && words[0] == "mouse"
                && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
            {
                Input.mousePosition = new Vector3(x, y, 0);
            }
            else if (GameObject.Find(command.Trim())?.GetComponent<Button>() is Button button)
            {
                button.onClick.Invoke();
            }
            else
            {
                Console.WriteLine("no button " + command.Trim());
                // Skipping RunFrames means an unknown name prints only this message, not the
                // screen again.
                continue;
            }
            RunFrames();
        }
    }

    // Frames of 1/60 s until nothing waits, at most 60 s of them; the screen before each scene change and at the end.
    static void RunFrames()
    {
        // Frame 0 always runs, so a key pressed for this batch is seen even when nothing waits.
        // The 3600 cap stops a coroutine that never finishes from holding the loop.
        for (int frame = 0; frame < 3600 && !quit && (frame == 0 || Engine.isWaiting); frame++)
        {
            // Prints the old scene once, just before the frame that swaps it. This is skipped for
            // the first load, where scene is still -1.
            if (Engine.loadingScene >= 0 && Engine.scene >= 0)
            {
                PrintScreen();
            }
            Engine.RunFrame(FrameTime);
        }
        PrintScreen();
    }

    static void PrintScreen()
    {
        Console.WriteLine("scene " + Engine.scene);
        foreach (GameObject shown in Engine.objects.FindAll(gameObject => gameObject.activeInHierarchy))
        {
            Text text = shown.GetComponent<Text>();
            Animator animator = shown.GetComponent<Animator>();
            AudioSource audio = shown.GetComponent<AudioSource>();
            Vector3 position = shown.transform.position;
            // The position is shown only when x or y is nonzero. Fade is shown only when the
            // Animator's Fade bool is set.
            string line = shown.name
                + (text != null ? " \"" + text.text.Trim() + "\"" : "")
                + (position.x != 0 || position.y != 0 ? " at " + position : "")
                + (animator != null && animator.GetBool("Fade") ? " Fade" : "")
                + (audio != null && audio.isPlaying ? " playing " + audio.clip.name : "");
            // && binds tighter than ||. A line with nothing beyond the name is printed only for
            // objects with neither a script nor a Camera, which leaves out the bare "scripts"
            // holder and the camera.
            if (line != shown.name || shown.GetComponent<MonoBehaviour>() == null && shown.GetComponent<Camera>() == null)
            {
                Console.WriteLine(line);
            }
        }
    }
}
