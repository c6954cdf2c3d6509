/*
 * Reveals the main menu a second after the scene starts, switching on the play and exit buttons
 * and the title text, then types the title out one character at a time through AnimateText.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class typeWriterScript : MonoBehaviour
{
    public GameObject menuText;
    public GameObject playButton;
    public GameObject exitButton;
    int currentlyDisplayingText;
    string[] titleLines = { "lost in myself" };


    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(displayButtons());

    }

    // Update is called once per frame
    void Update()
    {

    }
    public IEnumerator displayButtons()
    {

        yield return new WaitForSeconds(1f);


        playButton.gameObject.SetActive(true);
        exitButton.gameObject.SetActive(true);
        menuText.gameObject.SetActive(true);



        StartCoroutine(AnimateText());
    }

    IEnumerator AnimateText()
    {
        // Length + 1 passes make the last one show the whole line: 14 characters give 15 steps of
        // 0.08 s, about 1.2 s.
        for (int i = 0; i < titleLines[currentlyDisplayingText].Length + 1; i++)
        {
            menuText.GetComponent<Text>().text = titleLines[currentlyDisplayingText].Substring(0, i);
            yield return new WaitForSeconds(0.08f);
        }


    }
}
