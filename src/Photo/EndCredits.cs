using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndCredits : MonoBehaviour
{

    public Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(sceneChange());
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Holds the credits for five seconds, fades for one, then returns to build index 0.
    /// </summary>
    public IEnumerator sceneChange()
    {

        yield return new WaitForSeconds(5f);

        anim.SetBool("Fade", true);


        yield return new WaitForSeconds(1f);

        SceneManager.LoadScene(0);
    }
}
