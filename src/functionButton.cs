/*
 * Button handlers: retry reloads the active scene by name, recreating its objects, and quit closes
 * the application.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class functionButton : MonoBehaviour
{
    public GameObject gameOver;
    public GameObject objetLink;
    public GameObject map;
    public Link link;

    public void retry()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void quit()
    {
        Application.Quit();
    }
}
