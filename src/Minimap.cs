/*
 * Sets a square minimap camera viewport once at Start, sized by the shorter screen side.
 */
using UnityEngine;

public class Minimap : MonoBehaviour
{
    bool minimaps_enabled;

    public Camera cam;

    public Vector2 position;
    Vector2 rPosition;
    public float size;
    float rSize;

    Rect r;

    void Start()
    {
        RecalculateScreenPositions();
        cam.pixelRect = r;
        cam.gameObject.SetActive(minimaps_enabled);
    }

    void Update()
    {
    }

    void RecalculateScreenPositions()
    {
        rPosition = position * Mathf.Min(Screen.width, Screen.height);
        rSize = size * Mathf.Min(Screen.width, Screen.height);
        // The y axis is flipped because position is measured from the top. On 1920x1080 with
        // position (0.2, 0.2) and size 0.3, the rect is x 54, y 702, 324 square.
        r = new Rect(rPosition.x - rSize / 2, Screen.height - rPosition.y - rSize / 2, rSize, rSize);
    }
}
