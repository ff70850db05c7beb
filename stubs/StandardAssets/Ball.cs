// Stand-in for Unity's Standard Assets rolling ball (not available here): pushes its Rigidbody.
using UnityEngine;

public class Ball : MonoBehaviour
{
    public float movePower = 5f;
    public float jumpPower = 2f;
    private Rigidbody body;

    void Awake() { body = GetComponent<Rigidbody>(); }

    public void Move(Vector3 move, bool jump)
    {
        body.AddForce(move * movePower);
        // No ground ray here: a ball that is not already rising may jump.
        if (jump && body.velocity.y <= 0f) body.AddForce(Vector3.up * jumpPower, ForceMode.Impulse);
    }
}
