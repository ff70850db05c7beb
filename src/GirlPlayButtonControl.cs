/*
 * Swaps the idle button for the action button when played and hides the action button three
 * seconds later. After that delay neither button shows until Replay restores the idle one.
 */
using UnityEngine;

public class GirlPlayButtonControl : MonoBehaviour {

    public GameObject GirlIdleBtn;
    public GameObject GirlActionBtn;
    private bool moveGirl;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void PlayGirl()
    {
        GirlIdleBtn.SetActive(false);
        GirlActionBtn.SetActive(true);
        // Each call schedules its own delayed hide, so two plays within three seconds schedule two
        // hides.
        Invoke("DelayOff", 3);
    }

    public void Replay()
    {
        GirlIdleBtn.SetActive(true);
        GirlActionBtn.SetActive(false);
    }

    private void DelayOff()
    {
        GirlActionBtn.SetActive(false);
    }

}
