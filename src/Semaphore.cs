/*
 * Shows either the Go or the Stop light objects of a semaphore, hiding both sets first so only one
 * set is lit. The first instance becomes the static Instance and later ones remove their
 * component. Each one hides all lights in Awake, since Destroy takes effect later.
 */
using UnityEngine;

public class Semaphore : MonoBehaviour {
    public static Semaphore Instance;

    public GameObject[] Go;
    public GameObject[] Stop;

    // Use this for initialization
    void Awake () {

        if (Instance)
            Destroy(this);
        else
            Instance = this;

        HideAll();
	}

    // Update is called once per frame
    void Update () {
	
	}

    public void ShowGo()
    {
        HideAll();
        foreach (var m in Go)
        {
            m.SetActive(true);
        }
    }

    public void ShowStop()
    {
        HideAll();
        foreach (var m in Stop)
        {
            m.SetActive(true);
        }
    }

    public void HideAll()
    {
        foreach (var m in Go)
        {
            m.SetActive(false);
        }
        foreach (var m in Stop)
        {
            m.SetActive(false);
        }
    }
}
