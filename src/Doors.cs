/*
 * Slides two door leaves apart along axis from their starting local positions, the left by −axis
 * and the right by +axis, as state goes from 0 (closed) to 1 (open).
 */
using UnityEngine;

public class Doors : MonoBehaviour {

    public Vector3 axis;

    public Transform left;
    private Vector3 leftClosedPos, leftOpenPos;

    public Transform right;
    private Vector3 rightClosedPos, rightOpenPos;


    [Range(0, 1)]
    public float state;
    private float goal;

    // Use this for initialization
    void Start () {
        leftClosedPos = left.localPosition;
        leftOpenPos = leftClosedPos - axis;

        rightClosedPos = right.localPosition;
        rightOpenPos = rightClosedPos + axis;
    }
    
    // Update is called once per frame
    void Update () {
        left.localPosition = Vector3.Lerp(leftClosedPos, leftOpenPos, state);
        right.localPosition = Vector3.Lerp(rightClosedPos, rightOpenPos, state);

        // Moves state toward goal by a deltaTime fraction of the remaining gap each frame, about
        // 1.7% at 60 fps, so doors ease in gradually rather than snapping.
        state = Mathf.Lerp(state, goal, Time.deltaTime);
    }

    public void Open()
    {
        goal = 1;
    }

    public void Close()
    {
        goal = 0;
    }
}
