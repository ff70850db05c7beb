/*
 * Each frame keeps the win source's object active only in the Win state, and the loss source's
 * object only in the Loss state.
 */
using UnityEngine;
public class WinLooseSounds : MonoBehaviour {
	public AudioSource win;
	public AudioSource loose;
	void Start(){
		
	}
	void Update(){
		win.gameObject.SetActive(NGameMenu.Instance.State == NGameMenu.NGameMenuState.Win);
		loose.gameObject.SetActive(NGameMenu.Instance.State == NGameMenu.NGameMenuState.Loss);
	}
}
