/*
 * When the player enters this trigger, adds one to the countRubis total and destroys the pickup
 * object.
 */
using UnityEngine;

public class upRubis : MonoBehaviour
{
    public countRubis rubis;
    public GameObject objectToDestroy;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            rubis.addRubis();
            Destroy(objectToDestroy);
        }
    }
    
}
