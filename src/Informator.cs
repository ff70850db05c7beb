/*
 * Plays the station-arrival or station-departure clip through one audio source. The volume comes
 * from the user settings, and the clip plays only when sound is enabled.
 */
using UnityEngine;

public class Informator : MonoBehaviour {

	public static Informator Instance;

	public AudioSource ItemAudio;
	public AudioClip StationStart;
	public AudioClip StationEnd;
	public int curStation;
	// Use this for initialization
	void Start ()
	{
		Instance = this;
		
	}
	

	public void StationEnter()
	{
		ItemAudio.clip = StationStart;
		// The clip and volume are set even when sound is off, so nothing plays but the source is
		// ready.
		ItemAudio.volume = UserSettings.SoundVolume;
		if (UserSettings.SoundEnabled)
			ItemAudio.Play();
	}

	void SayNameStation()
	{

	}

	void SayNextStation()
	{

	}

	public void StationExit()
	{
		ItemAudio.clip = StationEnd;
		ItemAudio.volume = UserSettings.SoundVolume;
		if (UserSettings.SoundEnabled)
			ItemAudio.Play();
	}
	
	
}
