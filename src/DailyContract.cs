/*
 * Shows and hides a contract panel. Opening hides every GuiContainer object and the daily button,
 * then replays the slide tween from its start. Close shows them again and hides the panel. Agree
 * reveals the agree image and resume button, and Close leaves those two as they are.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyContract : MonoBehaviour
{
    public GameObject Menu;
    public GameObject DailyButton;
    public GameObject[] GuiContainer;
    public TweenTransform contractMove;
    public GameObject AgreeImage;
    public GameObject ResumeButton;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    public void OpenMenu()
    {
        foreach (var item in GuiContainer)
        {
            item.SetActive(false);
        }
        DailyButton.SetActive(false);
        Menu.SetActive(true);

        // Rewinding before playing makes the slide-in restart every time the panel opens.
        contractMove.ResetToBeginning();
        contractMove.PlayForward();
    }

    public void Agree()
    {
        AgreeImage.SetActive(true);
        ResumeButton.SetActive(true);
    }

    public void Close()
    {
        foreach (var item in GuiContainer)
        {
            item.SetActive(true);
        }

        DailyButton.SetActive(true);
        Menu.SetActive(false);
    }


}
