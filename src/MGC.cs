/*
 * Polls MenuController every frame and, when its menu state changes, shows MGButton only in the
 * main state. prev starts at the enum's default value, so nothing changes until the state first
 * differs from that value.
 */
using UnityEngine;

public class MGC : MonoBehaviour
{

    public GameObject MGButton;
    MenuController.statusMenu prev;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (MenuController.Instance.StatusMenu != prev)
        {
            OnStateChanged();
            prev = MenuController.Instance.StatusMenu;
        }
    }

    void OnStateChanged()
    {
        MGButton.SetActive((MenuController.Instance.StatusMenu == MenuController.statusMenu.main));
    }



}
