using UnityEngine;

/// <summary>
/// The doors button: shown while the doors may be used, its click opens or closes them.
/// </summary>
public class UIDoorsButton : MonoBehaviour
{
    public static bool enableDoors;
    public static bool lockedDoors;
    public GameObject button;

    void Update()
    {
        button.SetActive(enableDoors && !lockedDoors);
    }

    public void OnClick()
    {
        TrainUserControls.Instance.SwitchDoors();
    }
}
