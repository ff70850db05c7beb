/*
 * Ends the level once, when a train enters the trigger, by setting the game controller's end flag
 * and stopping the train.
 */
using UnityEngine;


public class EndLevelTrain : MonoBehaviour
{
    private bool already = false;

    void OnTriggerEnter(Collider col)
    {
		
        if (col.gameObject.GetComponent<Train>() && !already)
        {
            already = true;
            EndLevel();
        }
    }

    public void EndLevel()
    {
        GameController.Instance.endLevel = true;
        GameController.Instance.StopTrain();
    }
}
