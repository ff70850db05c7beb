using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// One-shot route trigger: while enabled and activated, the criteria transform (none: any train)
/// entering it runs onEnter once and disarms it.
/// </summary>
public class TTrigger : MonoBehaviour
{
    public bool activated;
    public Transform criteria;
    public UnityEvent onEnter = new UnityEvent();

    private void OnTriggerEnter(Collider col)
    {
        Train train = col.GetComponentInParent<Train>();
        if (enabled && activated && train && (criteria == null || train.transform == criteria))
        {
            activated = false;
            onEnter.Invoke();
        }
    }
}
