/*
 * Builds each scene's objects in code when Engine.RunFrame calls that scene's table entry for a
 * pending load. Title, Warning and Credits are fixed layouts. Story<T> builds the layout shared by
 * the three story scripts, loads the script's ink JSON, adds a PauseMenu and fills the image
 * fields by reflection. Make and Label underlie the named objects. Each new GameObject adds itself
 * to Engine.objects when constructed, so no builder registers anything by hand.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

// The build's six scenes, by build index, as the Unity Player would load them: each builder creates the
// scene's objects and wires the scripts' fields and the Buttons as the scene's inspector does.
public static class Scenes
{
    /// <summary>
    /// The index is the build index given to SceneManager.LoadScene: 0 Title, 1 Warning, 2 Scene1,
    /// 3 Scene2, 4 BadEnd, 5 Credits. The image names come in pairs: the object's field, then its
    /// Animator's field.
    /// </summary>
    public static readonly Action[] table =
    {
        Title,
        Warning,
        () => Story<Scene1>("Scene1", "imageLockScreen", "imageAnim", "imageYoutube", "youtubeAnim"),
        () => Story<Scene2>("Scene2", "imagePolaroids", "imageAnim", "imageOutside", "outsideAnim"),
        () => Story<BadEnd>("BadEnd"),
        Credits
    };

    static void Title()
    {
        Background();
        Animator fade = Fade();
        // The title text and both buttons start inactive, so GameObject.Find misses them until a
        // script activates them.
        GameObject menuText = Label("menuText", "", false);
        GameObject playButton = Label("playButton", "Play", false);
        GameObject exitButton = Label("exitButton", "Exit", false);
        GameObject scripts = new GameObject("scripts");
        typeWriterScript typeWriter = scripts.AddComponent<typeWriterScript>();
        typeWriter.menuText = menuText;
        typeWriter.playButton = playButton;
        typeWriter.exitButton = exitButton;
        TextClick textClick = scripts.AddComponent<TextClick>();
        ExitButtonScript exitButtonScript = scripts.AddComponent<ExitButtonScript>();
        // TextClick and ExitButtonScript share these field names but no common type, so dynamic
        // binds each assignment at run time. A script lacking one of the fields throws
        // RuntimeBinderException when the scene loads.
        foreach (dynamic script in new MonoBehaviour[] { textClick, exitButtonScript })
        {
            script.anim = fade;
            script.panel = fade.gameObject;
            script.titleText = menuText;
            script.playButton = playButton;
            script.exitButton = exitButton;
        }
        // Adding Buttons here is what lets Program and the tests click these objects by name.
        playButton.AddComponent<Button>().onClick.AddListener(textClick.onPlayClick);
        exitButton.AddComponent<Button>().onClick.AddListener(exitButtonScript.quitGame);
    }

    static void Warning()
    {
        // Warning calls no Background, so this scene has no Camera and no CameraScript.
        ContinueClick continueClick = new GameObject("scripts").AddComponent<ContinueClick>();
        continueClick.anim = Fade();
        continueClick.warningText = Label("warningText", "Content warning: this story speaks of depression and isolation.");
        continueClick.continueText = Label("continueText", "Continue");
        continueClick.continueText.AddComponent<Button>().onClick.AddListener(continueClick.continueGame);
    }

    static void Credits()
    {
        new GameObject("scripts").AddComponent<EndCredits>().anim = Fade();
        Label("credits", "lost in myself. Thank you for playing.");
    }

    // The three story scenes: each image's object and its Animator go to the two fields named after it;
    // a script with backgroundMusic gets an AudioSource and a blank clip.
    static void Story<T>(string story, params string[] imageFields) where T : MonoBehaviour, new()
    {
        Background();
        GameObject scripts = new GameObject("scripts");
        // T is only known to be a MonoBehaviour, so the fields below are reached through dynamic.
        // Each T must have members of these names that accept these values.
        dynamic script = scripts.AddComponent<T>();
        script.panel = Make("panel");
        script.anim = Fade();
        script.storyDialogue = Label("storyDialogue", "");
        GameObject choiceA = Make("choiceA", false);
        GameObject choiceB = Make("choiceB", false);
        choiceA.AddComponent<Button>();
        choiceB.AddComponent<Button>();
        script.choiceA = choiceA;
        script.choiceB = choiceB;
        // The choice texts are active, but as children of inactive objects they stay hidden until
        // choiceA or choiceB is activated.
        script.choiceAText = Label("choiceAText", "", true, choiceA);
        script.choiceBText = Label("choiceBText", "", true, choiceB);
        // Reads, for example, Assets/Ink/Scene1.json beside the running binary. A missing file
        // throws during the scene load.
        script.storyInkJSON = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Assets", "Ink", story + ".json")));
        // GetField with no flags finds only public fields, so only scripts with a public
        // backgroundMusic get an AudioSource.
        if (typeof(T).GetField("backgroundMusic") != null)
        {
            scripts.AddComponent<AudioSource>();
            // The clip has no sound data. Its name "rain" is what PrintScreen shows after
            // "playing".
            script.backgroundMusic = new AudioClip { name = "rain" };
        }
        PauseMenu pauseMenu = scripts.AddComponent<PauseMenu>();
        pauseMenu.pauseMenuUI = Make("pauseMenu", false);
        pauseMenu.exitToMenuText = Label("exitToMenu", "Exit to menu", true, pauseMenu.pauseMenuUI);
        pauseMenu.exitToMenuText.AddComponent<Button>().onClick.AddListener(pauseMenu.exitToMenu);
        // Walks the names two at a time. For Scene1, i = 0 makes imageLockScreen and puts its
        // Animator in imageAnim, and i = 2 does the same for imageYoutube and youtubeAnim. The new
        // objects start inactive.
        for (int i = 0; i < imageFields.Length; i += 2)
        {
            Animator image = Make(imageFields[i], false).AddComponent<Animator>();
            typeof(T).GetField(imageFields[i]).SetValue(script, image.gameObject);
            typeof(T).GetField(imageFields[i + 1]).SetValue(script, image);
        }
    }

    static void Background()
    {
        new GameObject("Camera").AddComponent<Camera>();
        // The modifier scales how far the background moves with the mouse. The tests expect a
        // shift of exactly the modifier on each axis when the mouse is at the screen's corner.
        new GameObject("background").AddComponent<CameraScript>().modifier = 0.5f;
    }

    static Animator Fade()
    {
        return Make("fade").AddComponent<Animator>();
    }

    static GameObject Make(string name, bool active = true, GameObject parent = null)
    {
        GameObject made = new GameObject(name);
        made.SetActive(active);
        // A null parent leaves a root object. Otherwise the transform joins the parent's children,
        // which activeInHierarchy and Destroy follow.
        made.transform.SetParent(parent?.transform);
        return made;
    }

    static GameObject Label(string name, string text, bool active = true, GameObject parent = null)
    {
        GameObject label = Make(name, active, parent);
        label.AddComponent<Text>().text = text;
        return label;
    }
}
