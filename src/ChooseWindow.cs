/*
 * Runs the choose window shown after a station stop. While the component is enabled, its
 * OpenAnimation handler listens to TrainUserControls.openWindow, and pressing U calls it too.
 * DoneWork and ContinueWork only act while anim is false, and Off clears that flag. ContinueWork
 * reopens the doors through DoorsActivate.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseWindow : MonoBehaviour
{
	
 public static ChooseWindow Instance;
 	[Header("Интерфейс:")]
	[Header("Основные данные:")]
    public Color32[] colors;
	
	[Header("Персонажи:")]
	public Image[] Avatar;
	public Image[] Zvanie;

    bool anim = false;
    [HideInInspector]
    public int numPassangers = 0;
    [HideInInspector]
    public int numTickets = 0;
    int SilverTemp;
    int lvlPlayer;
    float duration = 1.0f;
    bool change = true;

    void OnEnable()
    {
        // The handler is removed again in OnDisable, so a disabled window does not react to the
        // event.
        TrainUserControls.openWindow += OpenAnimation;
    }

    void OnDisable()
    {
        TrainUserControls.openWindow -= OpenAnimation;
    }

	// Use this for initialization
	void Start ()
    {
        // Instance is assigned in Start, so other scripts must not read it before this object's
        // Start has run.
        Instance = this;
        SilverTemp = Stats.Silver;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (Input.GetKeyDown(KeyCode.U))
		{
            OpenAnimation();
		}
	}

    void OpenAnimation()
    {
        CDebug.Log("numP=" + numPassangers);
        ChangeBars(false);
    }

    public void DoneWork()
    {
        if (!anim)
        {
            // The finish is only flagged here; UICoinCounter acts on the flag.
            UICoinCounter.Instance.finishGame = true;
        }
    }

    public void ContinueWork()
	{
        if (!anim)
        {
            DoorsActivate();
        }
        change = true;
	}

    public void Off()
    {
        anim = false;
    }

	public void DoorsActivate()
	{
		ChangeBars(true);
	}


	void ChangeBars (bool status)
	{
	}


	void Passangers ()
	{
	}


	void EnableNum ()
	{
	}


	void AnimatePass ()
	{
	}

	void Tickets ()
	{
	}



	void AnimateTickets ()
	{
        numTickets = 0;
	}

	/// <summary>
	/// Maps lvlPlayer to an index from 0 to 3 using thresholds 15, 40 and 60. For example, 45 gives
	/// 2, 60 or more gives 3, and 14 gives 0.
	/// </summary>
	int ActivatePers ()
	{
		int i = 0;
		if (lvlPlayer >= 60)
		{
			i = 3;
		}
		else if (lvlPlayer >= 40)
		{
			i = 2;
		}
		else if (lvlPlayer >= 15)
		{
			i = 1;
		}
		else if (lvlPlayer < 15)
		{
			i = 0;
		}
		return i;
	}
}
