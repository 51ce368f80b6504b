/*
 * Button handlers: load the scene named "level 01", or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class buttonFunction : MonoBehaviour
{
    public void play()
    {
        SceneManager.LoadScene("level 01");
    }

    public void quit()
    {
        Application.Quit();
    }
}
