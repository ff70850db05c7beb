using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The throttle lever on GameController.Handle: hands its slider to the train's lever, takes the
/// lever's value back when something else moved it and the slider was not dragged, and in autobot mode follows the recommended speed.
/// </summary>
public class UISpeedLeveler : MonoBehaviour
{
    public static bool autobotMode;
    public Slider slider;
    float handed;

    void Update()
    {
        TrainUserControls controls = Train.player.trainUserController;
        if (autobotMode)
            slider.value = TrainSpeedControlManager.Instance.speedRecomendation / Train.player.trainController.maxSpeed;
        else if (slider.value == handed && controls.vertical != handed)
            slider.value = controls.vertical;
        controls.vertical = handed = slider.value;
    }
}
