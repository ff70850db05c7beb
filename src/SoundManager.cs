/*
 * Plays spoken hints from one AudioSource by polling game state every frame while the game is
 * InGame. All checks share lastSpeechTime, so after one plays, the later checks in that frame and
 * for the next five seconds stay quiet; earlier checks win ties. Update also tracks arrivals at
 * stations to raise isFirstTimeOnStation, which the closed-doors check consumes. Start removes the
 * component when sound is disabled in the settings.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public bool checkStart = true;
	private int startIdleMaxCount = 2;
	private int startIdleCurCount;
	private float startIdleDelay =  5;
	public AudioClip startIdle;
	/// <summary>
	/// The time of the last hint, which serves as the shared cooldown for every check.
	/// </summary>
	private float lastSpeechTime = 0;
		
	public AudioClip overSpeedAndStop;
	public AudioClip stationIdle;
	public AudioClip slowDown;
	public AudioClip speedUp;
	private AudioSource source;
	private float generalDelay = 5;
	private float stopingTimeDelay = 5;
	private float slowDownDelay = 5;

	private float lastStationIdleTime = 0;
    private float lastStopTime = 0;

    private bool stoppedWithDoorsOpen = false;
    private bool anySoundPlayed = false;

	void Start () {
		if(!UserSettings.SoundEnabled){
			Destroy(this);
		}
		source = GetComponent<AudioSource>();
		source.playOnAwake = false;
		source.volume = UserSettings.SoundVolume;
	}

	/// <summary>
	/// onStation mirrors whether the player's train has a current station, and isFirstTimeOnStation
	/// is raised once on each arrival.
	/// </summary>
	bool onStation = false;
	bool isFirstTimeOnStation = false;
	void Update () {
        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.InGame)
            {
            CheckStartIdle(); // запуск поезда, не более двух раз на уровне, с задержкой
			CheckOverSpeedOnStation();
			CheckOnStationIdleDoorsClosed(); // открыть двери
			CheckOnStationIdleDoorsOpen(); // не забудьте закрыть и поехать
			CheckOverSpeed();
			CheckTooSlow();
        }

		// Runs after the checks, so they see a new arrival on the next frame.
		if(!onStation){
			if(Train.player.currentStation != null){
				onStation = true;
				isFirstTimeOnStation = true;
			}
		} else{
			if(Train.player.currentStation == null){
				onStation = false;
			}
		}
	}

	/// <summary>
	/// Plays the start hint at most twice per level, while the player has not moved the control and
	/// the spawner index is below 1. Any nonzero vertical input clears checkStart for good, which
	/// ends this hint and enables CheckTooSlow.
	/// </summary>
	bool CheckStartIdle(){
		if(startIdleCurCount<startIdleMaxCount && Time.timeSinceLevelLoad > lastSpeechTime+generalDelay){
			if(checkStart && Train.player.trainUserController.vertical == 0){
				if(TrainSpawnManager.currentSpawner < 1){
					Play(startIdle);
					lastSpeechTime = Time.timeSinceLevelLoad;
					startIdleCurCount++;
					return true;
				}
			}else{
				checkStart = false;
			}
		}
		return false;
	}

	bool CheckOverSpeedOnStation() {
		if (Time.timeSinceLevelLoad > lastSpeechTime + generalDelay && Train.player.currentStation != null && TrainSpeedControlManager.Instance.isOverSpeeding) {
			Play (overSpeedAndStop);
			lastSpeechTime = Time.timeSinceLevelLoad;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Acts once per arrival, when the train is stopped with its doors closed and there are
	/// passengers to release or board; it restarts the shared cooldown.
	/// </summary>
	bool CheckOnStationIdleDoorsClosed(){
		if(Time.timeSinceLevelLoad > lastSpeechTime+generalDelay && Train.player.currentStation != null && GameController.Instance.IsTrainStopped && !DoorsController.Instance.isOpenDoors()){
			if(GameController.Instance.HasAnyHoldersToRelease() || Train.player.currentStation.HasAnyPassangersToGoToTrain()){
				if(isFirstTimeOnStation){
					isFirstTimeOnStation = false;
                    Debug.Log("open doors");
                    lastSpeechTime = Time.timeSinceLevelLoad;
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// First records when the train became stopped with its doors open. Then, if the train is
	/// stopped with its doors open and nobody is left to release or board, it plays the station
	/// idle hint.
	/// </summary>
	bool CheckOnStationIdleDoorsOpen(){
		if (GameController.Instance.IsTrainStopped && DoorsController.Instance.isOpenDoors())
        {
            if (stoppedWithDoorsOpen == false)
            {
                stoppedWithDoorsOpen = true;
                lastStopTime = Time.timeSinceLevelLoad;
            }
        } else
        {
            stoppedWithDoorsOpen = false;
        }
		if(Time.timeSinceLevelLoad > lastSpeechTime+generalDelay && Train.player.currentStation != null && GameController.Instance.IsTrainStopped && DoorsController.Instance.isOpenDoors() && !GameController.Instance.HasAnyHoldersToRelease() && !Train.player.currentStation.HasAnyPassangersToGoToTrain()){
			Play (stationIdle);
			lastSpeechTime = Time.timeSinceLevelLoad;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Uses slowDownDelay for its cooldown and fires only between stations.
	/// </summary>
	bool CheckOverSpeed(){
		if(Time.timeSinceLevelLoad > lastSpeechTime+slowDownDelay && Train.player.currentStation == null && TrainSpeedControlManager.Instance.isOverSpeeding){
			Play (slowDown);
			lastSpeechTime = Time.timeSinceLevelLoad;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Fires only after checkStart has been cleared, away from stations, and below a speed of 1.
	/// </summary>
	bool CheckTooSlow(){
		if(!checkStart && Time.timeSinceLevelLoad > lastSpeechTime+generalDelay && Train.player.currentStation == null && Train.player.trainController.speed<1){
			Play(speedUp);
			lastSpeechTime = Time.timeSinceLevelLoad;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Reads the volume setting again each time, so a change takes effect on the next hint.
	/// </summary>
	void Play(AudioClip clip){
		source.volume = UserSettings.SoundVolume;
		source.clip = clip;
		source.Play();
	}
}
