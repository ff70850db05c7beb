using UnityEngine;

/// <summary>
/// Marks a train collider that station triggers ignore.
/// </summary>
public class TargetChangerMain : MonoBehaviour
{
}
