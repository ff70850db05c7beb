/*
 * While the player's train is inside this trigger, the train lights use station brightness. On
 * exit the trigger restores the tunnel value and removes itself.
 */
using UnityEngine;

public class LightZone : MonoBehaviour
{
    const float maxIntens = 6.24f;

    TrainLights trainLights;
    float savedTunnelIntensity;

    void Start()
    {


    }

    void OnTriggerEnter(Collider col)
    {
        if (col.GetComponentInParent<Train>() == Train.player) 
        {
            Debug.Log("on!");
            // Init runs before the overwrite below, so the saved value is the original tunnel
            // intensity.
            if (!trainLights)
            {
                Init();
            }

            trainLights.tunnelIntensity = trainLights.stationIntensity;

            trainLights.onStation = true;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.GetComponentInParent<Train>() == Train.player)
        {
            Debug.Log("off!");
            if (!trainLights)
            {
                Init();
            }
            trainLights.tunnelIntensity = savedTunnelIntensity;

            trainLights.onStation = false;

            // The zone acts only once, so a later pass does not reapply station lighting.
            Destroy(gameObject);
        }
    }

    void Init()
    {
        trainLights = FindObjectOfType<TrainLights>();
        savedTunnelIntensity = trainLights.tunnelIntensity;
    }
}
