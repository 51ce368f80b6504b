/*
 * Moves an enemy in world space toward its current waypoint each frame, advancing to the next one
 * in a loop once within 0.3 units, and feeds the Animator. Touching the player deals 20 damage
 * through Link.
 */
using UnityEngine;



public class goombaMove : MonoBehaviour
{
    public float moveSpeed = 20f;
    public Animator animator;
    public Transform[] wayPoints;
    public GameObject objectToDestroy;
    public Link player;

    private int direction = 2;
    private Transform target;
    private int destPoint = 0;
    private bool moveRight;
    private bool moveLeft;
    private bool moveUp;
    private bool moveDown;

    void Start()
    {
        // Requires at least one waypoint; an empty array throws here.
        target = wayPoints[0];
    }

    private void Update()
    {
        Vector3 dir = target.position - transform.position;
        transform.Translate(dir.normalized * moveSpeed * Time.deltaTime, Space.World);

        if (Vector3.Distance(transform.position, target.position) < 0.3f)
        {
            // Wraps round: with three waypoints the index goes 0, 1, 2, then back to 0.
            destPoint = (destPoint + 1) % wayPoints.Length;
            target = wayPoints[destPoint];
        }
        returnAnimationVar();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // Fires once per entry, so staying in contact deals no further damage; hits during
            // Link's invulnerability are ignored there.
            player.takeDammage(20);
            
        }
    }


    void FixedUpdate()
    {

    }

    void moveSprite()
    {
        if (direction == 2)
        {
            transform.Translate(Vector3.down * moveSpeed * Time.deltaTime);
        }
        if (direction == 0)
        {
            transform.Translate(Vector3.up * moveSpeed * Time.deltaTime);
        }
        if (direction == 1)
        {
            transform.Translate(Vector3.left * moveSpeed * Time.deltaTime);
        }
        if (direction == 3)
        {
            transform.Translate(Vector3.right * moveSpeed * Time.deltaTime);
        }
    }

    void returnAnimationVar()
    {
        // isMoving is sent as true every frame, alongside the direction field.
        animator.SetBool("isMoving", true);
        animator.SetInteger("Direction", direction);
    }

    
}
