using UnityEngine;

public class followPlayer : MonoBehaviour
{
    public GameObject player;

    // Update is called once per frame
    void Update()
    {
        // The camera sits at z = -1 so the 2D sprites at z = 0 stay in front of it and are
        // rendered.
        transform.position = new Vector3(player.transform.position.x, player.transform.position.y, -1);
    }
}
