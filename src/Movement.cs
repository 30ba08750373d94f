/*
 * First-person controller for a Rigidbody capsule. Update reads input, runs a downward raycast
 * ground check, applies jump impulses and turns the body and camera from the mouse. FixedUpdate
 * sets horizontal velocity from the direction Update stored. Mouse look is skipped while a shop is
 * open or Master_Script reports a pause.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(CapsuleCollider))]
public class Movement : MonoBehaviour
{
    [Header("Movement Settings")]
    public float moveSpeed = 15f;
    public float jumpForce = 8f;

    [Header("Mouse Look Settings")]
    public float mouseSensitivity = 2f;
    public Transform cameraTransform;

    [Header("Ground Check")]
    public LayerMask groundLayer;

    public bool IsntWalking { get; private set; }

    private bool isGrounded;
    private float playerHeight;
    private Rigidbody rb;
    private Vector3 moveInputDirection;
    private float verticalRotation = 0f;

    private Open_Close_Shop shopScript;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
        // Freezing rotation keeps physics from tipping the capsule, so only mouse look turns it.
        rb.freezeRotation = true;

        shopScript = FindObjectOfType<Open_Close_Shop>();
        // The height is cached for the ground ray, which reaches half the height plus 0.1 below
        // the centre; a height of 2 gives a 1.1-unit ray.
        playerHeight = GetComponent<CapsuleCollider>().height;
    }

    void Start()
    {
        Cursor.lockState = CursorLockMode.Confined;
        Cursor.visible = false; 
    }

    void Update()
{
    // Ground Check
    isGrounded = Physics.Raycast(transform.position, Vector3.down, playerHeight / 2 + 0.1f, groundLayer);

    // Get Input
    float inputX = Input.GetAxis("Horizontal");
    float inputZ = Input.GetAxis("Vertical");

    // Calc Move Direction
    moveInputDirection = (transform.right * inputX + transform.forward * inputZ).normalized;

    // Because the direction is normalized, its length is 1 for any input and 0 for none, so this
    // flags standing still rather than slow movement.
    IsntWalking = moveInputDirection.magnitude < 0.1f;
    
    // Handle Jumping
    if (Input.GetButtonDown("Jump") && isGrounded)
    {
        // An impulse on a single key press gives one push, and only while the ray hits
        // groundLayer.
        rb.AddForce(Vector3.up * jumpForce, ForceMode.Impulse);
    }

    RotateCamera();
}

    void FixedUpdate()
    {
        MovePlayer();
    }

    private void MovePlayer()
    {
        Vector3 targetVelocity = moveInputDirection * moveSpeed;
        // Keeping the current vertical velocity preserves gravity and jumps. Horizontal speed is
        // replaced every physics step; full input gives 15 units per second.
        rb.linearVelocity = new Vector3(targetVelocity.x, rb.linearVelocity.y, targetVelocity.z);
    }
 
    private void RotateCamera()
    {
        // && binds tighter than ||, so the pause flag on its own also blocks look.
        if (shopScript != null && shopScript.IsShopOpen || Master_Script.IsPaused) { return; }

        float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity;
        transform.Rotate(0f, mouseX, 0f); // Horizontal: Spin body

        verticalRotation -= Input.GetAxis("Mouse Y") * mouseSensitivity;
        // Subtracting means moving the mouse up looks up, and clamping to ±90 degrees stops the
        // camera flipping over.
        verticalRotation = Mathf.Clamp(verticalRotation, -90f, 90f); // Vertical: Look up/down

        if (cameraTransform != null)
        {
            cameraTransform.localRotation = Quaternion.Euler(verticalRotation, 0f, 0f);
        }
    }
}
