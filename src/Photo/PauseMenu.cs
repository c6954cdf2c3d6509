/*
 * Toggles a pause menu with Escape, stopping game time while it shows, and can leave for scene 0
 * from the paused state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance and keeps its value across scene loads.
    /// </summary>
    public static bool GameIsPaused = false;

    public GameObject pauseMenuUI;
    public GameObject exitToMenuText;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GameIsPaused)
            {
                ResumeGame();
            }

            else
            {
                PauseGame();
            }
        }
    }

    public void exitToMenu()
    {
        // Time scale survives scene loads, so it is reset here or scene 0 would start frozen.
        Time.timeScale = 1f;
        GameIsPaused = false;
        SceneManager.LoadScene(0);
    }

    void ResumeGame()
    {
        pauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
        GameIsPaused = false;
    }

    void PauseGame()
    {
        pauseMenuUI.SetActive(true);
        Time.timeScale = 0f;
        GameIsPaused = true;
    }
}
