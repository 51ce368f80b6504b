/*
 * Escape toggles a pause menu: pausing sets the time scale to 0 and resuming sets it back to 1,
 * with the static flag shared by all instances and kept across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuPause : MonoBehaviour
{
    public static bool gameIsPaused = false;
    public GameObject pauseMenuUI;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!gameIsPaused)
            {
                Paused();
            }
            else
            {
                Resume();
            }
        }
    }

    public void Paused()
    {
        if (!gameIsPaused)
        {
            pauseMenuUI.SetActive(true);
            Time.timeScale = 0f;
            gameIsPaused = !gameIsPaused;
        }
    }

    public void Resume()
    {
        if (gameIsPaused)
        {
            pauseMenuUI.SetActive(false);
            Time.timeScale = 1f;
            gameIsPaused = !gameIsPaused;
        }
    }

    public void returnMainMenu()
    {
        // Resumes first so the time scale is 1 again before the main menu loads; otherwise that
        // scene would start frozen.
        Resume();
        SceneManager.LoadScene("Main Menu");
    }

    
}
