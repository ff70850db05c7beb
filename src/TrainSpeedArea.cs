/*
 * Requires a Collider, but its Settings class and its trigger handler are empty.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class TrainSpeedArea : MonoBehaviour
{
    [System.Serializable]
    public class Settings
    {

    }

    void OnTriggerEnter(Collider col)
    {

    }
}
