using UnityEngine;

/// <summary>
/// Reads input every frame and hands it to the Ball in FixedUpdate, so physics always gets the
/// latest move and jump.
/// </summary>
public class BallUserControl : MonoBehaviour
{
    private Ball ball;                            // Reference to the ball controller.
    private Vector3 move;                         // the world-relative desired move direction, calculated from the camForward and user input.
    private Transform cam;                        // A reference to the main camera in the scenes transform
    private Vector3 camForward;                   // The current forward direction of the camera
    private bool jump;                            // whether the jump button is currently pressed


    private void Awake()
    {
        // Set up the reference.
        ball = GetComponent<Ball>();

        // get the transform of the main camera
        if (Camera.main != null)
        {
            // Without a main camera, cam stays null and Update falls back to world axes.
            cam = Camera.main.transform;
        }
        else
        {
            Debug.LogWarning(
                "Warning: no main camera found. Ball needs a Camera tagged \"MainCamera\", for camera-relative controls.");
            // we use world-relative controls in this case
        }
    }


    // Update is called once per frame
    private void Update()
    {

        // This is the held state, not a press edge, so jump stays true for as long as the button
        // is down.
        jump = CrossPlatformInput.GetButton("Jump");

        // read inputs
        float h = CrossPlatformInput.GetAxis("Horizontal");
        float v = CrossPlatformInput.GetAxis("Vertical");

        // calculate move direction to pass to character
        if (cam != null)
        {
            // calculate camera relative direction to move:
            camForward = Vector3.Scale(cam.forward, new Vector3(1, 0, 1)).normalized;
            // Forward was flattened onto the ground plane so camera tilt adds no vertical push.
            // Normalizing makes diagonals as strong as straight input: h=1, v=1 gives length 1,
            // not 1.41.
            move = (v*camForward + h*cam.right).normalized;
        }
        else
        {
            // we use world-relative directions in the case of no main camera
            move = (v*Vector3.forward + h*Vector3.right).normalized;
        }
    }


    // Fixed update is called in sync with physics
    private void FixedUpdate()
    {
        // pass all parameters to the character control script
        ball.Move(move, jump);
    }
}
