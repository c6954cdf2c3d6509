/*
 * Drives an Ink story scene. Story text is typed into storyDialogue, the first tag of each chunk
 * starts a visual coroutine or a scene load, and choices appear on two buttons. Start runs
 * sceneChange, which fades in, waits a second and only then builds the Story and calls refreshUI.
 * After that, a click seen in Update or a button press through chooseStoryChoice calls refreshUI
 * again to advance. keyboardInputEnable is the shared gate: refreshUI closes it while choices
 * show, chooseStoryChoice reopens it, and the ending coroutines close it before leaving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using Ink.Runtime;


public class Scene1 : MonoBehaviour
{

    /// <summary>
    /// Gates click-to-advance in Update; false while choice buttons show or a scene transition
    /// runs.
    /// </summary>
    bool keyboardInputEnable = true;

    public GameObject storyDialogue;
    public GameObject choiceA;
    public GameObject choiceB;
    public GameObject choiceAText;
    public GameObject choiceBText;
    public Animator anim;
    public Sprite backgroundImage;
    public Animator imageAnim;
    public Animator youtubeAnim;
    public GameObject imageLockScreen;
    public GameObject imageYoutube;
    public GameObject panel;


    public TextAsset storyInkJSON;
    /// <summary>
    /// Null until sceneChange finishes its one-second wait, which is why Update checks it.
    /// </summary>
    Story storyScene;

    public string fullText;
    int tagIndex;
    int choiceIndex;


    public float delay = 0.1f;
    string currentText = "";

    void Start()
    {
        StartCoroutine(sceneChange());
    }

    void refreshUI()
    {
        // reset the click listener for choices (remove any assigned)
        choiceA.GetComponent<Button>().onClick.RemoveAllListeners();
        choiceB.GetComponent<Button>().onClick.RemoveAllListeners();
        // disable the choices
        choiceA.GetComponent<Button>().gameObject.SetActive(false);
        choiceB.GetComponent<Button>().gameObject.SetActive(false);

        // Stops every coroutine on this component, including text still being typed and any tag
        // effect still mid-fade, so the new chunk's typing does not run alongside the old one.
        StopAllCoroutines();

        // Advances the story by one chunk; the tags and choices read below belong to it.
        fullText = loadStoryChunk();

        // check to see if there are any tags to read

        List<string> tags = storyScene.currentTags;

        // Only the first tag is examined; further tags are ignored, and an unknown tag changes
        // nothing.
        if (tags.Count > 0)
        {
            string tagString = tags[0];

            if (tagString == "changeScene")
            {
                StartCoroutine(changeScene());
            }

            if (tagString == "displayPhoneLockScreen")
            {
                StartCoroutine(displayPhoneLockScreen());
            }

            if (tagString == "hidePhoneLockScreen")
            {
                StartCoroutine(hidePhoneLockScreen());
            }

            // Both start in the same frame, so the lock screen fades out while the video image
            // fades in.
            if (tagString == "watchVideos")
            {
                StartCoroutine(hidePhoneLockScreen());
                StartCoroutine(watchVideos());

            }

            if (tagString == "putPhoneDown")
            {
                StartCoroutine(putPhoneDown());
            }

            if (tagString == "closeEyes")
            {
                StartCoroutine(closeEyes());
            }

            if (tagString == "openEyes")
            {
                StartCoroutine(openEyes());
            }

            if (tagString == "goodEnd")
            {
                StartCoroutine(goodEnd());
            }
            if (tagString == "badEnd")
            {
                StartCoroutine(badEnd());
            }
        }

        StartCoroutine(AnimateText(fullText));

        // see if there are any choices
        if (storyScene.currentChoices.Count > 0)
        {
            // disable keyboard input & make mouse click the way for choices.
            keyboardInputEnable = false;

            // Index 0 fills choiceA; any other index fills choiceB.
            foreach (Choice choice in storyScene.currentChoices)
            {
                // ok display the choices.  Use a button for each type of choice
                if (choice.index == 0)
                {
                    // enable the gameobject(s)

                    choiceA.GetComponent<Button>().gameObject.SetActive(true);
                    choiceAText.GetComponent<Text>().text = choice.text;

                    // The foreach variable is fresh on each pass, so each delegate keeps its own
                    // choice, not the last one.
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



    public IEnumerator displayPhoneLockScreen()
    {
        // Fade false with the object on shows the lock screen; hidePhoneLockScreen reverses it and
        // switches the object off only after the one-second fade.
        imageAnim.SetBool("Fade", false);
        imageLockScreen.SetActive(true);


        yield return new WaitForSeconds(1f);
    }

    public IEnumerator hidePhoneLockScreen()
    {
        imageAnim.SetBool("Fade", true);

        yield return new WaitForSeconds(1f);
        imageLockScreen.SetActive(false);

    }

    public IEnumerator watchVideos()
    {
        StopCoroutine(hidePhoneLockScreen());

        youtubeAnim.SetBool("Fade", false);
        imageYoutube.SetActive(true);

        yield return new WaitForSeconds(1f);

    }
    public IEnumerator putPhoneDown()
    {
        youtubeAnim.SetBool("Fade", true);

        yield return new WaitForSeconds(1f);
        imageYoutube.SetActive(false);

    }
    public IEnumerator closeEyes()
    {

        anim.SetBool("Fade", true);

        yield return new WaitForSeconds(1f);
        panel.SetActive(false);
    }
    public IEnumerator openEyes()
    {

        anim.SetBool("Fade", false);


        yield return new WaitForSeconds(1f);

        panel.SetActive(true);
    }

    public IEnumerator goodEnd()
    {
        // Input closes first so a click during the fade cannot advance the story before the load;
        // badEnd and changeScene do the same.
        keyboardInputEnable = false;

        anim.SetBool("Fade", true);

        yield return new WaitForSeconds(1f);
        panel.SetActive(false);
        // Build index 3 here, 4 for badEnd, 2 for changeScene.
        SceneManager.LoadScene(3);
    }

    public IEnumerator badEnd()
    {
        keyboardInputEnable = false;
        anim.SetBool("Fade", true);

        yield return new WaitForSeconds(1f);
        panel.SetActive(false);
        SceneManager.LoadScene(4);
    }

    IEnumerator changeScene()
    {
        keyboardInputEnable = false;

        anim.SetBool("Fade", true);


        yield return new WaitForSeconds(1f);

        SceneManager.LoadScene(2);
    }

    /// <summary>
    /// Mouse0 is the left button; a click advances only when input is open and the story exists.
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

    IEnumerator AnimateText(string text)
    {
        // Loops to Length inclusive so the final pass shows the whole chunk: 20 characters take 21
        // steps of 0.05 s, about one second.
        for (int i = 0; i < text.Length + 1; i++)
        {
            storyDialogue.GetComponent<Text>().text = text.Substring(0, i);
            yield return new WaitForSeconds(0.05f);
        }
    }
    string loadStoryChunk()
    {
         string text = "";

        // When the story cannot continue, an empty string comes back and the story is left as it
        // is.
        if (storyScene.canContinue == true)
        {
            // get text
            text = storyScene.Continue();
        }
        return text;
    }

    void eraseUI()
    {
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            Destroy(gameObject.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// ChooseChoiceIndex must come before refreshUI, since the next Continue follows the chosen
    /// branch.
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
    public IEnumerator sceneChange()
    {

        anim.SetBool("Fade", false);


        yield return new WaitForSeconds(1f);

        // The Story is built from the Ink JSON text asset only now, after the fade-in.
        storyScene = new Story(storyInkJSON.text);

        refreshUI();


    }

}
