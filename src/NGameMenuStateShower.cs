/*
 * Each frame, shows the listed objects while the menu is in the chosen state and the game is not
 * finished, and hides them in any other state.
 */
using UnityEngine;

public class NGameMenuStateShower : MonoBehaviour
{
    public NGameMenu.NGameMenuState showOnlyOn;
    public GameObject[] objects;

    void Update()
    {
        if (NGameMenu.Instance.State == showOnlyOn)
        {
            if (!GameController.Instance.FinishStatus)
            {
                foreach (GameObject o in objects)
                {
                    o.SetActive(true);
                }
            }
        }
        else
            foreach (GameObject o in objects)
            {
                o.SetActive(false);
            }
    }
}
