/*
 * Drives the depot screen UI on top of the sibling DepoController. Left and right buttons cycle
 * the selected train or level, depending on the current Mode. Play moves from train choice to
 * level choice and then loads the next scene; Back steps back and finally loads the previous
 * scene. After each selection change, SwapButtons shows Play for an available item or Buy with its
 * price otherwise. The money label is refreshed from Stats.Exp every frame.
 */
using UnityEngine;
using AMEvents;
using AMUtils;


public class DepoInterface : MonoBehaviour
{
    DepoController controller;

    public Mode currentMode;
    public enum Mode { trainChooser, levelChooser, };

    public GameObject buyButton, playButton;
    public GameObject money;

    public GameObject levelChooserWidget;

    private UILabel buyLabel;
    private UILabel moneyLabel;

    void Awake()
    {
        // Needs a DepoController on the same object; the screen starts on train 0 with its buttons
        // set before the first frame.
        controller = GetComponent<DepoController>();

        controller.ChooseTrain(0);

        SwapButtons();
    }

    void Update()
    {
        // The label is looked up once, then cached.
        if (!moneyLabel) moneyLabel = money.GetComponentInChildren<UILabel>();

        moneyLabel.text = Stats.Exp.ToString();


    }

    public void OnLeftButtonClick()
    {
        if (currentMode == Mode.trainChooser)
        {
            int i = controller.currentTrainNum - 1;
            // Going left from index 0 wraps to the last price entry, so with 4 prices, 0 becomes
            // 3.
            if (i < 0) i = controller.trainPrices.Length - 1;
            controller.ChooseTrain(i);
        }
        else
        {
            int i = controller.currentLevelNum - 1;
            if (i < 0) i = controller.levelPrices.Length - 1;
            controller.ChooseLevel(i);
        }

        SwapButtons();
    }

    public void OnRightButtonClick()
    {
        if (currentMode == Mode.trainChooser)
        {
            // Going right wraps with modulus 3, so this button cycles 0, 1, 2 and goes from 2 back
            // to 0.
            int i = (controller.currentTrainNum + 1) % 3;
            controller.ChooseTrain(i);
        }
        else
        {
            int i = (controller.currentLevelNum + 1) % 3;
            controller.ChooseLevel(i);
        }

        SwapButtons();
    }

    public void OnPlayButtonClick()
    {
        if (currentMode == Mode.trainChooser)
        {
            ChangeMode(Mode.levelChooser);
        }
        else
        {
            // Level choice is the last step, so Play loads the next scene in build order.
            Application.LoadLevel(Application.loadedLevel + 1);
        }
    }

    public void OnBackButtonClick()
    {
        if (currentMode == Mode.levelChooser)
        {
            ChangeMode(Mode.trainChooser);
        }
        else
        {
            // In train choice, Back leaves for the previous scene in build order.
            Application.LoadLevel(Application.loadedLevel - 1);
        }
    }

    void ChangeMode(Mode newMode)
    {
        if (newMode == Mode.levelChooser)
        {
            levelChooserWidget.gameObject.SetActive(true);
            // Entering level choice resets the selection to level 0.
            controller.ChooseLevel(0);
            currentMode = Mode.levelChooser;
        }
        else
        {
            levelChooserWidget.gameObject.SetActive(false);
            currentMode = Mode.trainChooser;
        }
    }

    public void OnBuyButtonClick()
    {
        if (currentMode == Mode.trainChooser)
        {
            // The >= test lets an exact balance buy. After the deduction, the item is marked
            // available and chosen again so TrainSpawnManager picks it up, and the buttons switch
            // to Play.
            if (Stats.Exp >= controller.trainPrices[controller.currentTrainNum])
            {
                Stats.Exp -= controller.trainPrices[controller.currentTrainNum];

                Stats.MakeTrainAvailable(controller.currentTrainNum);
                controller.ChooseTrain(controller.currentTrainNum);
                SwapButtons();
            }
        }
        else if (currentMode == Mode.levelChooser)
        {
            if (Stats.Exp >= controller.levelPrices[controller.currentLevelNum])
            {
                Stats.Exp -= controller.levelPrices[controller.currentLevelNum];

                Stats.MakeLevelAvailable(controller.currentLevelNum);
                controller.ChooseLevel(controller.currentLevelNum);
                SwapButtons();
            }
        }
    }

    void SwapButtons()
    {
        // The buy button's label is found once among its children and reused for the price text.
        if (!buyLabel) buyLabel = buyButton.GetComponentInChildren<LocalizedUILabel>();

        if (currentMode == Mode.trainChooser)
        {
            if (Stats.IsTrainAvailable(controller.currentTrainNum))
            {
                buyButton.gameObject.SetActive(false);
                playButton.gameObject.SetActive(true);
            }
            else
            {
                playButton.gameObject.SetActive(false);
                buyButton.gameObject.SetActive(true);
                buyLabel.text = controller.trainPrices[controller.currentTrainNum].ToString();
            }
        }
        else if (currentMode == Mode.levelChooser)
        {
            if (Stats.IsLevelAvailable(controller.currentLevelNum))
            {
                buyButton.gameObject.SetActive(false);
                playButton.gameObject.SetActive(true);
            }
            else
            {
                playButton.gameObject.SetActive(false);
                buyButton.gameObject.SetActive(true);
                buyLabel.text = controller.levelPrices[controller.currentLevelNum].ToString();
            }
        }
    }


}
