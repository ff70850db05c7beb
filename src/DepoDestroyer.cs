/*
 * Destroys its own game object once the assigned Player is farther than distanceDestroy from it,
 * checking every physics step; with no Player it does nothing.
 */
using UnityEngine;

public class DepoDestroyer : MonoBehaviour
{
    public static DepoDestroyer Instance;
    public Transform Player;
    public float distanceDestroy;

    private void OnEnable()
    {
        Instance = this;
    }

    private void FixedUpdate()
    {
        if (Player != null)
        {
            if (Vector3.Distance(transform.position, Player.position) > distanceDestroy)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
