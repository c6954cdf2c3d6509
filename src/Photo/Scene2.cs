/*
 * Plays an Ink story scene with rain audio, polaroid and outside images, and a closing sequence.
 * Start takes the AudioSource on this object and gives it backgroundMusic, then sceneChange fades
 * in, builds the Story after one second and calls refreshUI. Each refreshUI pulls one chunk,
 * answers its first tag by starting an image, fade, sound or ending coroutine, types the text and,
 * if the story offers choices, wires them to the two buttons. Clicks in Update and button presses
 * through chooseStoryChoice are the only ways to advance, and both depend on keyboardInputEnable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using Ink.Runtime;

public class Scene2 : MonoBehaviour
{
    /// <summary>
    /// Gates click-to-advance; choices, fades, postGame and endCredits close it.
    /// </summary>
    bool keyboardInputEnable = true;

    public GameObject storyDialogue;
    public GameObject choiceA;
    public GameObject choiceB;
    public GameObject choiceAText;
    public GameObject choiceBText;
    public Animator anim;
    public Animator imageAnim;
    public Animator outsideAnim;
    public GameObject imagePolaroids;
    public GameObject imageOutside;
    public GameObject panel;

    public Sprite backgroundImage;


    public TextAsset storyInkJSON;
    Story storyScene;

    /// <summary>
    /// Taken from this GameObject in Start; stays silent until a rainSound tag plays it.
    /// </summary>
    AudioSource audioPlayer;

    public AudioClip backgroundMusic;

    public string fullText;


    #region Story Logic

    void refreshUI()
    {
        // reset the click listener for choices (remove any assigned)
        choiceA.GetComponent<Button>().onClick.RemoveAllListeners();
        choiceB.GetComponent<Button>().onClick.RemoveAllListeners();
        // disable the choices
        choiceA.GetComponent<Button>().gameObject.SetActive(false);
        choiceB.GetComponent<Button>().gameObject.SetActive(false);

        // Cuts short any typing or tag coroutine still running, so a quick click stops the
        // previous effect where it stands.
        StopAllCoroutines();

        fullText = loadStoryChunk();

        // check to see if there are any tags to read

        List<string> tags = storyScene.currentTags;

        // Only the first tag of the chunk counts; the checks are separate ifs, but a single string
        // can match at most one.
        if (tags.Count > 0)
        {
            string tagString = tags[0];

            if (tagString == "closeEyes")
            {
                StartCoroutine(closeEyes());
            }

            if (tagString == "openEyes")
            {
                Debug.Log("I love you Lina");
                StartCoroutine(openEyes());
            }

            if (tagString == "closeEyesOnGround")
            {
                StartCoroutine(closeEyesOnGround());
            }

            if (tagString == "showPolaroids")
            {
                StartCoroutine(displayPolaroids());
            }
            if (tagString == "hidePolaroids")
            {
                StartCoroutine(hidePolaroids());
            }
            if (tagString == "lookOutside")
            {
                StartCoroutine(lookOutside());
            }
            if (tagString == "comeBack")
            {
                StartCoroutine(lookInside());
            }
            if (tagString == "rainSound")
            {
               
                // Plays synchronously, unlike the other tags, which run as coroutines.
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

            // Index 0 goes to choiceA, every other index to choiceB; each delegate captures its
            // own choice because the foreach variable is fresh on each pass.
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
    #endregion


    #region UtilityMethods
    /// <summary>
    /// Input is closed for the one-second fade so the chunk cannot be skipped mid-fade, then
    /// reopened once the panel is off.
    /// </summary>
    public IEnumerator closeEyes()
    {
        keyboardInputEnable = false;

        anim.SetBool("Fade", true);

        yield return new WaitForSeconds(1f);
        panel.SetActive(false);
        keyboardInputEnable = true;

    }

    /// <summary>
    /// Fade false with the object on shows the polaroids; hidePolaroids reverses it and switches
    /// them off after the fade.
    /// </summary>
    public IEnumerator displayPolaroids()
    {
        imageAnim.SetBool("Fade", false);
        imagePolaroids.SetActive(true);
        yield return new WaitForSeconds(1f);
    }

    public IEnumerator hidePolaroids()
    {
        imageAnim.SetBool("Fade", true);

        yield return new WaitForSeconds(1f);
        imagePolaroids.SetActive(false);

    }

    public IEnumerator lookOutside()
    {

        // Same pattern on outsideAnim: show here, and lookInside, reached by the comeBack tag,
        // fades out and then switches the image off.
        outsideAnim.SetBool("Fade", false);
        imageOutside.SetActive(true);

        yield return new WaitForSeconds(1f);

    }
    public IEnumerator lookInside()
    {
        outsideAnim.SetBool("Fade", true);

        yield return new WaitForSeconds(1f);
        imageOutside.SetActive(false);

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

    public IEnumerator endCredits()
    {
        keyboardInputEnable = false;
        anim.SetBool("Fade", true);


        yield return new WaitForSeconds(1f);

        // Build index 5, loaded after the one-second fade with input already closed.
        SceneManager.LoadScene(5);
    }
    public IEnumerator closeEyesOnGround()
    {
        keyboardInputEnable = false;
        anim.SetBool("Fade", true);

        yield return new WaitForSeconds(1f);
        panel.SetActive(false);
        keyboardInputEnable = true;
    }

    public IEnumerator openEyes()
    {

        anim.SetBool("Fade", false);

        // Unlike closeEyes, the panel comes back at once, at the start of the fade-in.
        panel.SetActive(true);

        yield return new WaitForSeconds(1f);
    }
    public void playRainSound()
    {
        // Plays the clip Start assigned, backgroundMusic.
        audioPlayer.Play();
    }



    /// <summary>
    /// Needs an AudioSource on the same GameObject, or the clip assignment below fails.
    /// </summary>
    void Start()
    {

        //Assign Sound
        audioPlayer = GetComponent<AudioSource>();
        audioPlayer.clip = backgroundMusic;
        StartCoroutine(sceneChange());
    }

    /// <summary>
    /// A left click advances only when input is open and the story has been built.
    /// </summary>
    void Update()
    {

        // check for mouse click
        if (keyboardInputEnable == true && storyScene != null && Input.GetKeyDown(KeyCode.Mouse0))
        {

            fullText = "";

            // refresh the UI
            refreshUI();
        }
    }

    /// <summary>
    /// The branch is chosen before refreshUI so its Continue reads from that branch; input reopens
    /// because the choice buttons are hidden again.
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

    IEnumerator AnimateText(string text)
    {
        // An empty chunk gets one pass at i = 0 and leaves the dialogue blank; a 40-character
        // chunk takes 41 steps, about two seconds at 0.05 s each.
        for (int i = 0; i < text.Length + 1; i++)
        {
            storyDialogue.GetComponent<Text>().text = text.Substring(0, i);
            yield return new WaitForSeconds(0.05f);
        }
    }
    string loadStoryChunk()
    {
        string text = "";

        // With nothing left to continue, an empty string is returned and the story is left
        // untouched.
        if (storyScene.canContinue == true)
        {
            // get text
            text = storyScene.Continue();
        }
        return text;
    }
    public IEnumerator sceneChange()
    {

        anim.SetBool("Fade", false);


        // The Story is created only after the fade-in wait, so clicks before then are ignored by
        // the null check in Update.
        yield return new WaitForSeconds(1f);
        // read in the json file
        storyScene = new Story(storyInkJSON.text);

        refreshUI();
    }
    #endregion



    #endregion
}
