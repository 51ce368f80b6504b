/*
 * Controls the player: keys are read each frame into four direction flags, which drive movement in
 * the physics step and Animator parameters in the frame update. Damage lowers hp and opens a timed
 * invulnerability window, during which two coroutines blink the sprite and then close the window.
 * The die check runs each physics step and sets movement and sprite visibility from hp, so raising
 * hp above zero restores control.
 */
using UnityEngine;
using System.Collections;

public class Link : MonoBehaviour
{

    public float moveSpeed;
    public int hp = 100;
    public Animator animator;
    public float delayInvulnerableFlash = 0.15f;
    public float delayInvulnerable = 3f;
    public bool isInvulnerable;
    public SpriteRenderer sprite;
    public Rigidbody2D body;
    private bool canMove = true;
    private bool moveRight;
    private bool moveLeft;
    private bool moveUp;
    private bool moveDown;
    /// <summary>
    /// Last facing: 0 up, 1 left, 2 down, 3 right; sent to the Animator as Direction.
    /// </summary>
    private int direction;

    void Update()
    {
        if (canMove)
        {
            inputMove();
            returnAnimationVar();
        }
    }

    void FixedUpdate()
    {
        if (canMove)
        {
            MovePlayer();
        }
        die();
    }

    void inputMove()
    {
        // A key counts only while its opposite is not held, so holding Z and S together sets
        // neither up nor down.
        if (Input.GetKey(KeyCode.Z) == true && Input.GetKey(KeyCode.S) == false)
        {
            moveUp = true;
        } else
        {
            moveUp = false;
        }
        if (Input.GetKey(KeyCode.D) == true && Input.GetKey(KeyCode.Q) == false)
        {
            moveRight = true;
        }
        else
        {
            moveRight = false;
        }
        if (Input.GetKey(KeyCode.Q) == true && Input.GetKey(KeyCode.D) == false)
        {
            moveLeft = true;
        }
        else {
            moveLeft = false;
        }
        if (Input.GetKey(KeyCode.S) == true && Input.GetKey(KeyCode.Z) == false)
        {
            moveDown = true;
        } else
        {
            moveDown = false;
        }
    }

    /// <summary>
    /// Checks run down, up, left, right, so the last true flag sets direction: moving down and
    /// right together gives 3.
    /// </summary>
    void MovePlayer()
    {
        if (moveDown)
        {
            direction = 2;
            transform.Translate(Vector3.down * moveSpeed * Time.deltaTime);
        } 
        if (moveUp)
        {
            direction = 0;
            transform.Translate(Vector3.up * moveSpeed * Time.deltaTime);
        }
        if (moveLeft)
        {
            direction = 1;
            transform.Translate(Vector3.left * moveSpeed * Time.deltaTime);
        }
        if (moveRight)
        {
            direction = 3;
            transform.Translate(Vector3.right * moveSpeed * Time.deltaTime);
        }
    }

    bool checkIsMoving()
    {
        if (moveDown || moveUp || moveRight || moveLeft) 
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    void returnAnimationVar()
    {
        animator.SetBool("Move Right", moveRight);
        animator.SetBool("Move Left", moveLeft);
        animator.SetBool("Move Up", moveUp);
        animator.SetBool("Move Down", moveDown);
        animator.SetBool("isMoving", checkIsMoving());
        animator.SetInteger("Direction", direction);
    }

    public void takeDammage(int dammage)
    {
        if (!isInvulnerable)
        {
            // No lower bound, so hp can go negative; from 100 at 20 per hit, five hits reach 0.
            hp = hp - dammage;
            isInvulnerable = true;
            // The flag is set before the coroutines start because the flash loop runs only while
            // it is true.
            StartCoroutine(invulnarableFlash());
            StartCoroutine(handleInvulnerable());
        }
    }

    public IEnumerator invulnarableFlash()
    {
        while (isInvulnerable)
        {
            sprite.color = new Color(1f, 1f, 1f, 0f);
            yield return new WaitForSeconds(delayInvulnerableFlash);
            sprite.color = new Color(1f, 1f, 1f, 1f);
            yield return new WaitForSeconds(delayInvulnerableFlash);
        }
    }
    public IEnumerator handleInvulnerable()
    {
        yield return new WaitForSeconds(delayInvulnerable);
        isInvulnerable = false;
        // Restores full opacity at once, since the flash loop may be waiting with the sprite
        // transparent; default delays give ten 0.3 s blink cycles.
        sprite.color = new Color(1f, 1f, 1f, 1f);
    }

    void die()
    {
        if(hp <= 0)
        {
            canMove = false;
            sprite.enabled = false;
        }
        else
        {
            canMove = true;
            sprite.enabled = true;
        }
    }
}
