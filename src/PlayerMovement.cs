/*
 * Drives a Rigidbody character only while the GameState component on gameState reports gameActive.
 * Update turns the player with the mouse, starts jumps and picks walk or sprint speed along with
 * the matching animator value. FixedUpdate turns the axes into a world-space velocity along the
 * player's yaw and swaps the collider's friction material. IsGrounded, a small sphere test at
 * groundCheck, gates jumping, sprinting and friction, and JumpDelay applies the upward impulse
 * shortly after the key press while jumpAnimation stays set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public GameObject playerObject;
    public GameObject movingCamera;
    public Transform groundCheck;
    public LayerMask groundLayer;
    public PhysicMaterial withFriction;
    public PhysicMaterial withoutFriction;
    public GameObject gameState;

    [HideInInspector] public float inputVerticalAxis;
    [HideInInspector] public float inputHorizontalAxis;
    [HideInInspector] public Quaternion inputRotation;

    [HideInInspector] public float playerSpeed;
    [HideInInspector] public float rotationSpeed; // im absolute zahlen

    [HideInInspector] public float playerMovementX;
    [HideInInspector] public float playerMovementZ;

    [HideInInspector] public float jumpForce;

    private float groundCheckRadius;
    private float nearGroundCheckRadius;

    private float mouseRotationInfluenceFactor;
    private float relativeMouseMovementX;

    public bool jumpAnimation;

    /// <summary>
    /// Fixes the tuning values at startup, so anything set on these fields beforehand is
    /// overwritten here.
    /// </summary>
    void Start()
    {
        playerSpeed = 3.5f;
        rotationSpeed = 5f;
        jumpForce = 20f;
        groundCheckRadius = 0.3f;
        nearGroundCheckRadius = 1.2f;
    }

    // Update is called once per frame
    void Update()
    {
        if (gameState.GetComponent<GameState>().gameActive) // check for gameState so movement doesnt work during intro video
        {
            if (Input.GetKeyDown(KeyCode.Space) && IsGrounded())
            {
                jumpAnimation = true;
                StartCoroutine(JumpDelay());
            }

            IsGrounded();

            //x achse player

            relativeMouseMovementX = Input.GetAxis("Mouse X");

            // Yaw changes by the mouse delta times rotationSpeed each frame, so a Mouse X of 2
            // with rotationSpeed 5 turns the player 10 degrees about Y.
            playerObject.transform.Rotate(0, relativeMouseMovementX * rotationSpeed, 0);

            // ######### Sprint ##################
            {
                // Sprint needs Shift, W and ground contact at the same time; releasing any of them
                // drops the speed back to 3.5 on the next frame, and a child named Tibu must exist
                // for the animator lookup.
                if (Input.GetKey(KeyCode.LeftShift) && IsGrounded() && Input.GetKey(KeyCode.W))
                {
                    playerSpeed = 6.0f;
                    playerObject.transform.Find("Tibu").gameObject.GetComponent<Animator>().SetFloat("Sprint", 2.0f); // get animator and change float variable
                }
                else
                {
                    playerSpeed = 3.5f;
                    playerObject.transform.Find("Tibu").gameObject.GetComponent<Animator>().SetFloat("Sprint", 1.2f); // get animator and change float variable
                }
            }
        }
    }

    // player movement
    void FixedUpdate()
    {
        if (gameState.GetComponent<GameState>().gameActive)
        {
            inputVerticalAxis = Input.GetAxis("Vertical");
            inputHorizontalAxis = Input.GetAxis("Horizontal");
            inputRotation = playerObject.transform.rotation;

            Vector3 localRotation = inputRotation.eulerAngles;

            // Cos and sin of the yaw give the right and forward directions: at 90 degrees,
            // Vertical 1 with Horizontal 0 gives a velocity of (3.5, y, 0), and Horizontal 1 alone
            // gives (0, y, -3.5).
            playerMovementX = Mathf.Cos(Mathf.Deg2Rad * localRotation.y); // convert rotation angles to rad
            playerMovementZ = Mathf.Sin(Mathf.Deg2Rad * localRotation.y);
            // Only X and Z are replaced; the current Y velocity is kept so gravity and the jump
            // impulse still act.
            playerObject.GetComponent<Rigidbody>().velocity = new Vector3((inputHorizontalAxis * playerMovementX + inputVerticalAxis * playerMovementZ) * playerSpeed, playerObject.GetComponent<Rigidbody>().velocity.y, (inputVerticalAxis * playerMovementX + inputHorizontalAxis * playerMovementZ * -1) * playerSpeed);

            // reduce friction while player not on ground
            {
                if (IsGrounded())
                {
                    playerObject.GetComponent<CapsuleCollider>().sharedMaterial = withFriction;
                }
                else
                {
                    playerObject.GetComponent<CapsuleCollider>().sharedMaterial = withoutFriction;
                }
            }
        }
    }

    // Check if the player is grounded using a sphere check
    public bool IsGrounded()
    {
        // Any collider on groundLayer within 0.3 units of groundCheck counts as ground.
        return Physics.CheckSphere(groundCheck.position, groundCheckRadius, groundLayer);
    }

    public bool IsNearGround()
    {
        // Same test with a 1.2 unit radius, so it reports true while ground is still too far away
        // for IsGrounded to report it.
        return Physics.CheckSphere(groundCheck.position, nearGroundCheckRadius, groundLayer);
    }

    private IEnumerator JumpDelay()
    {
        yield return new WaitForSeconds(0.1f); // not used for delay, only time for jump to complete(peak)
        // The impulse of 20 is applied 0.1 seconds after the key press, and jumpAnimation stays
        // true for a further 0.2 seconds after that.
        playerObject.GetComponent<Rigidbody>().AddForce(Vector3.up * jumpForce, ForceMode.Impulse);
        yield return new WaitForSeconds(0.2f); // added for the animation of landing on the ground
        jumpAnimation = false;
    }
}
