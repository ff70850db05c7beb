using UnityEngine;

/// <summary>
/// A door exit in a train car; left tells which side it opens on.
/// </summary>
public class ExitNode : MonoBehaviour
{
    public bool left;
}
