/*
 * Once Activated is set, the next trigger entry stops the train and clears the flag, so it fires
 * once.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoStopTrigger : MonoBehaviour
{
    public bool Activated = false;
    void Start()
    {

    }

    void Update()
    {
    }

    private void OnTriggerEnter(Collider col)
    {
        if (Activated)
        {
            Activated = false;
            CDebug.Log("Остановка");
            GameController.Instance.StopTrain();
        }
    }
}
