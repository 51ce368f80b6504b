/*
 * Each frame, once the referenced Link's hp is zero or below, shows the game-over object and
 * deactivates every listed object.
 */
using UnityEngine;

public class GameOverManager : MonoBehaviour
{
    public Link link;
    public GameObject GameOver;
    public GameObject[] objects;

    // Update is called once per frame
    void Update()
    {
        if(link.hp <= 0)
        {
            GameOver.SetActive(true);
            foreach(GameObject g in objects)
            {
                g.SetActive(false);
            }
        }
    }
}
