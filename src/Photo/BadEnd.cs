using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Ink.Runtime;


/// <summary>
/// Plays an Ink story. Each click or choice advances one chunk, types it out and reacts to the
/// chunk's first tag.
/// </summary>
public class BadEnd : MonoBehaviour
{
    public GameObject storyDialogue;
    public GameObject choiceA;
    public GameObject choiceB;
    public GameObject choiceAText;
    public GameObject choiceBText;
    public GameObject panel;
    public Animator anim;

    public TextAsset storyInkJSON;
    Story storyScene;


    bool keyboardInputEnable = true;

    AudioSource audioPlayer;

    public AudioClip backgroundMusic;

    public string fullText;

    #region Service Routines

    /// <summary>
    /// Advances the story one step and rebuilds the dialogue and choice buttons. Listeners are
    /// cleared first so a button never runs a choice from an earlier chunk.
    /// </summary>
    void refreshUI()
    {
        // reset the click listener for choices (remove any assigned)
        choiceA.GetComponent<Button>().onClick.RemoveAllListeners();
        choiceB.GetComponent<Button>().onClick.RemoveAllListeners();
        // disable the choices
        choiceA.GetComponent<Button>().gameObject.SetActive(false);
        choiceB.GetComponent<Button>().gameObject.SetActive(false);

        // Stops the running typing animation and any tag coroutine from the previous chunk, so a
        // fast click cuts them short.
        StopAllCoroutines();

        // Returns an empty string when the story cannot continue, which blanks the dialogue.
        fullText = loadStoryChunk();

        // check to see if there are any tags to read

        List<string> tags = storyScene.currentTags;

        if (tags.Count > 0)
        {
            // Only the first tag of the chunk is acted on, and names must match exactly.
            string tagString = tags[0];

            if (tagString == "closeEyes")
            {
               
                StartCoroutine(closeEyes());
            }

            if (tagString == "openEyes")
            {
                
                StartCoroutine(openEyes());
            }
            if (tagString == "rainSound")
            {
                playRainSound();
            }
            if (tagString == "postGame")
            {
                
                StartCoroutine(postGame());
            }
            if (tagString == "endCredits")
            {
                
                StartCoroutine(endCredits());
            }
        }

        StartCoroutine(AnimateText(fullText));

        // see if there are any choices
        if (storyScene.currentChoices.Count > 0)
        {
            // disable keyboard input & make mouse click the way for choices.
            keyboardInputEnable = false;

            // Index 0 maps to choiceA and every other index to choiceB. choiceB gets one listener
            // per non-zero choice and shows the last one's text.
            foreach (Choice choice in storyScene.currentChoices)
            {
                // ok display the choices.  Use a button for each type of choice
                if (choice.index == 0)
                {
                    // enable the gameobject(s)

                    choiceA.GetComponent<Button>().gameObject.SetActive(true);
                    choiceAText.GetComponent<Text>().text = choice.text;

                    choiceA.GetComponent<Button>().onClick.AddListener(delegate
                    {   // an anonymous function so that button choice returns a value
                        // C# foreach gives each iteration its own variable, so each delegate keeps
                        // its own choice.
                        chooseStoryChoice(choice);

                    });
                }
                else
                {
                    // enable the gameobject(s)
                    choiceB.GetComponent<Button>().gameObject.SetActive(true);
                    choiceBText.GetComponent<Text>().text = choice.text;

                    choiceB.GetComponent<Button>().onClick.AddListener(delegate
                    {   // an anonymous function so that button choice returns a value
                        chooseStoryChoice(choice);

                    });
                }
            }
        }
    }

    // Use this for initialization
    void Start()
    {


        //Assign Sound
        audioPlayer = GetComponent<AudioSource>();
        // The clip is only assigned here. Playback starts when a rainSound tag arrives.
        audioPlayer.clip = backgroundMusic;
        // The story is created only after this fade, so storyScene stays null and Update ignores
        // clicks for the first second.
        StartCoroutine(sceneChange());
    }

    // Update is called once per frame
    void Update()
    {

        // check for mouse click
        if (keyboardInputEnable == true && storyScene != null && Input.GetKeyDown(KeyCode.Mouse0))
        {

            // Clicks advance only while no choices are shown. refreshUI turns input off whenever
            // the chunk has choices.
            fullText = "";

            // refresh the UI
            refreshUI();
        }
    }
    #endregion

    /// <summary>
    /// The panel is hidden one second after the fade starts.
    /// </summary>
    public IEnumerator closeEyes()
    {

        anim.SetBool("Fade", true);

        yield return new WaitForSeconds(1f);
        panel.SetActive(false);
    }
    public IEnumerator openEyes()
    {

        anim.SetBool("Fade", false);

        panel.SetActive(true);

        yield return new WaitForSeconds(1f);
    }
    public void playRainSound()
    {
        audioPlayer.Play();
    }

    /// <summary>
    /// Hides the dialogue and blocks clicks for five seconds, then restores both.
    /// </summary>
    public IEnumerator postGame()
    {
        keyboardInputEnable = false;
        storyDialogue.SetActive(false);
        yield return new WaitForSeconds(5f);

        keyboardInputEnable = true;
        storyDialogue.SetActive(true);
    }

    /// <summary>
    /// Blocks input so a click cannot stop this coroutine, then fades and loads build index 5 after
    /// one second.
    /// </summary>
    public IEnumerator endCredits()
    {
        keyboardInputEnable = false;
        anim.SetBool("Fade", true);


        yield return new WaitForSeconds(1f);

        SceneManager.LoadScene(5);
    }

    /// <summary>
    /// Re-enables clicks before refreshUI, which turns them off again if the next chunk offers
    /// choices.
    /// </summary>
    void chooseStoryChoice(Choice choice)
    {
        // tell the story the path to take
        storyScene.ChooseChoiceIndex(choice.index);

        // restart the keyboard
        keyboardInputEnable = true;
        // refresh the display
        refreshUI();
    }

    #region Utility methods

    private IEnumerator AnimateText(string text)
    {
        // Length + 1 steps so the final frame shows the full text. At 0.05 s a 40-character line
        // takes about 2 s.
        for (int i = 0; i < text.Length + 1; i++)
        {
            storyDialogue.GetComponent<Text>().text = text.Substring(0, i);
            yield return new WaitForSeconds(0.05f);
        }
    }
    private string loadStoryChunk()
    {
        string text = "";

        if (storyScene.canContinue == true)
        {
            // get text
            text = storyScene.Continue();
        }
        return text;
    }
    /// <summary>
    /// Fades in for one second before parsing the Ink JSON and showing the first chunk.
    /// </summary>
    public IEnumerator sceneChange()
    {

        anim.SetBool("Fade", false);


        yield return new WaitForSeconds(1f);
        // read in the json file
        storyScene = new Story(storyInkJSON.text);

        refreshUI();
    }
    #endregion
}
