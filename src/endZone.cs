/*
 * On player entry, keeps each listed object alive across the load, then loads the scene named by
 * sceneName.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class endZone : MonoBehaviour
{

    public GameObject[] objects;
    public DontDestroyOnLoad instance;

    public string sceneName;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            foreach(GameObject g in objects)
            {
                // Resolves to the inherited Object.DontDestroyOnLoad method, not the
                // DontDestroyOnLoad component class.
                DontDestroyOnLoad(g);
            }
            SceneManager.LoadScene(sceneName);
        }
    }
}
