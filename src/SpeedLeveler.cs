/*
 * Holds a train-controls reference, a layer mask and mouse-drag state fields.
 */
using UnityEngine;

public class SpeedLeveler : MonoBehaviour
{
    public TrainUserControls controls;
    public LayerMask layers;

    Vector3 lastMousePosition;
    bool drag;
}
