/*
 * Every physics step, moves each listed object into the currently active scene, so objects carried
 * over from an earlier scene rejoin the loaded one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DontDestroyOnLoad : MonoBehaviour
{
    public GameObject[] objects;

    public void RemoveFromDontDestroyOnLoad()
    {
    foreach(GameObject g in objects)
        {
            SceneManager.MoveGameObjectToScene(g, SceneManager.GetActiveScene());
        }
    }

    void Awake()
    {
        
    }

    void FixedUpdate()
    {
        RemoveFromDontDestroyOnLoad();
    }
}
