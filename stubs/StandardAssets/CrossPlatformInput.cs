// Stand-in for Unity's Standard Assets cross-platform input (not available here): hands on to Input.
using UnityEngine;

public static class CrossPlatformInput
{
    public static float GetAxis(string name) { return Input.GetAxis(name); }
    public static bool GetButton(string name) { return Input.GetButton(name); }
}
