/*
 * Teleports a Player-tagged collider entering this trigger to the target's x and y, with z set to
 * 0.
 */
using UnityEngine;

public class colisionDeathZone : MonoBehaviour
{
    public Transform target;
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            collision.transform.position = new Vector3(target.position.x, target.position.y, 0);
        }
    }
}
