/*
 * Plays a looping engine sound chosen by the saved train index. During play its volume and pitch
 * follow the player train's speed, and it is muted otherwise.
 */
using UnityEngine;

public class TrainSound : MonoBehaviour {

	private AudioSource source;

    int soundTrain;

    public AudioClip[] clip = new AudioClip[4];

    void Awake()
    {
        soundTrain = PlayerPrefs.GetInt("playerTrain", 0);
        source = gameObject.AddComponent<AudioSource>();
        // A saved index from 0 to 3 picks the matching clip; any other value leaves the source
        // without a clip.
        switch (soundTrain)
        {
            case 0:
                source.clip = clip[0];
                break;
            case 1:
                source.clip = clip[1];
                break;
            case 2:
                source.clip = clip[2];
                break;
            case 3:
                source.clip = clip[3];
                break;
        }

        source.playOnAwake = false;
        source.loop = true;
        source.volume = UserSettings.SoundVolume;
        source.Play();
    }
	void Start () 
	{

	}
	
	void Update () 
	{
        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.InGame)
        {
            if (!UserSettings.SoundEnabled)
            {
                source.mute = true;	
            } else
            {
                // k is speed as a fraction of max speed. At half speed the volume is half the
                // setting and the pitch is 1.165; at full speed the pitch is 1.33.
                float k = Train.player.trainController.speed/Train.player.trainController.maxSpeed;
                source.volume = k*UserSettings.SoundVolume;
                source.pitch = 1+k*.33f;
                source.mute = false;
            }
        } else
        {
            source.mute = true;
        }
	}
}
