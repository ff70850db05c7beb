using UnityEngine;

public class MGC : MonoBehaviour
{

    public GameObject MGButton;
    NMenu.NMenuState prev;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // Reacts only when the menu state changes; on the first frame prev holds the enum's
        // default value.
        if (NMenu.Instance.State != prev)
        {
            OnStateChanged();
            prev = NMenu.Instance.State;
        }
    }

    void OnStateChanged()
    {
        // The button is visible only while the menu is in its normal state.
        MGButton.SetActive((NMenu.Instance.State == NMenu.NMenuState.Normal));
    }



}
