/*
 * Moves a Rigidbody player with forces from the WASD keys, caps its speed, and lets Space throw
 * the most recently carried box. Carried boxes are children of the player's first child transform.
 * A thrown box is unparented, the player recoils, and after a short delay the box can be collected
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class playerMovementScript : MonoBehaviour
{
    private float accelleration = 15.0f;

    private Rigidbody playerRigidbody;
    private Transform playerCollider;

    public float maxSpeed = 15f; // Set the maximum speed here

    // Start is called before the first frame update
    void Start()
    {
        playerRigidbody = GetComponent<Rigidbody>();
        // Collected boxes are looked up under this first child, so the player needs at least one
        // child.
        playerCollider  = gameObject.transform.GetChild(0);
    }

    // Update is called once per frame
    void Update()
    {
        PlayerMovement();
        CheckForThrow();
    }

    void PlayerMovement()
    {
        if (Input.GetKey(KeyCode.W))
        {
            // Each key adds force on its own, so W and D held together push diagonally.
            playerRigidbody.AddForce(new Vector3(0, 0, accelleration));
        }
        if (Input.GetKey(KeyCode.S))
        {
            playerRigidbody.AddForce(new Vector3(0, 0, -accelleration));
        }
        if (Input.GetKey(KeyCode.A))
        {
            playerRigidbody.AddForce(new Vector3(-accelleration, 0, 0));
        }
        if (Input.GetKey(KeyCode.D))
        {
            playerRigidbody.AddForce(new Vector3(accelleration, 0, 0));
        }
    }

    void CheckForThrow()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (GetLastBox() != null)
            {
                Transform boxTransform = GetLastBox();

                // The direction points from the player to the box, and the player is pushed the
                // opposite way.
                Vector3 boxPush = boxTransform.position - transform.position;
                boxPush.Normalize();

                boxTransform.parent = null;

                StartCoroutine(AllowBoxInteraction(boxTransform));

                // Applies an impulse of 5 along -boxPush; for a box directly in +X the player gets
                // (-5,0,0).
                playerRigidbody.AddForce(boxPush * - 5, ForceMode.Impulse);
                print("Box push = " + boxPush);
            }
            else
            {
                print("No box push");
            }
        }
    }

    IEnumerator AllowBoxInteraction(Transform box)
    {
        yield return new WaitForSeconds(0.2f);

        // The box keeps its Collected tag for 0.2 seconds, so trigger checks don't pick it up
        // again right away.
        box.tag = "Collectable";
    }

    Transform GetLastBox()
    {
        int count = playerCollider.childCount;

        print("child cound =" + count);

        if (count > 0)
        {
            // The last child is the box attached most recently.
            return playerCollider.GetChild(count - 1);
        }
        else
        {
            return null;
        }
    }

    void FixedUpdate()
    {
        // Check if the player's speed is greater than the maximum speed
        if (playerRigidbody.velocity.magnitude > maxSpeed)
        {
            // Rescales the velocity to maxSpeed while keeping its direction, so (20,0,0) becomes
            // (15,0,0).
            playerRigidbody.velocity = playerRigidbody.velocity.normalized * maxSpeed;
        }
    }
}
