/*
 * Orbits a camera rig by dragging inside a screen rectangle. Horizontal motion yaws tBase and
 * vertical motion pitches pivot, with pitch kept between 5 and 45 degrees.
 */
using UnityEngine;

public class TCamera : MonoBehaviour
{
	public Transform tBase;
	public Transform pivot;
    public float sense;
    float rSense;

	Vector3 lastMousePosition;

    public Rect mRect;
    Rect inputRect;

	void Start () {
        Input.simulateMouseWithTouches = true;
	}

	void Update () {
        // The input rectangle is rebuilt every frame from mRect, so it follows the screen size.
        inputRect = new Rect(mRect.x, mRect.y, Screen.width * mRect.width - mRect.x * 2, Screen.height * mRect.height - mRect.y * 2);

        if (Input.GetMouseButtonDown(0) && RectContainsFixed(inputRect, Input.mousePosition))
		    lastMousePosition = Input.mousePosition;

        if (Input.GetMouseButton(0) && RectContainsFixed(inputRect, Input.mousePosition))
        {
            var mouseDelta = Input.mousePosition - lastMousePosition;

            // Dividing by screen height makes rotation proportional to the fraction of screen
            // dragged: sense 300 on a 1000-pixel-high screen gives 0.3 degrees per pixel.
            rSense = sense / Screen.height;

            var dx = mouseDelta.x * rSense;
            var dy = -mouseDelta.y * rSense;

            tBase.Rotate(Vector3.up * dx);

            // A sum at or below 0 snaps to 0 and the clamp below raises it to 5; for example, 44 +
            // 4 = 48 ends at 45.
            pivot.localRotation = Quaternion.Euler((pivot.localRotation.eulerAngles.x + dy) > 0 ? (pivot.localRotation.eulerAngles.x + dy) : 0, 0, 0);
            pivot.localRotation = Quaternion.Euler(Mathf.Clamp(pivot.localRotation.eulerAngles.x, 5, 45), 0, 0);
            lastMousePosition = Input.mousePosition;
        }

    }

    /// <summary>
    /// Mouse y counts from the bottom, so it is flipped to the top-origin y of inputRect before
    /// testing.
    /// </summary>
    bool RectContainsFixed(Rect r, Vector3 point)
    {
        var p = new Vector2(point.x, Screen.height - point.y);

        return r.Contains(p);
    }
}
