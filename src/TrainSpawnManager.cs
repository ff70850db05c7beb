/*
 * In Awake, reads the chosen train from the playerTrain preference and unlocks the map flag for
 * this route level. Level 0 unlocks nothing. In Start, it assigns that train prefab to a spawner,
 * spawns it, and then loads a skin.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrainSpawnManager : MonoBehaviour {

	[Header("Routes from 0 to 3:")]
	[Range(0, 3)]
	public int NumRouteLevel;
	/// <summary>
	/// These are static, so they keep their values across scene loads. A value of -1 means unset.
	/// </summary>
	public static int currentSpawner = -1;
	public static int currentPrefab = -1;
	public List<TrainSpawner> spawners;
	public List<Train> mainPrefab;

	void Awake()
	{
		// Defaults to 0 when nothing is saved. This overwrites any currentPrefab left over from an
		// earlier scene.
		currentPrefab = PlayerPrefs.GetInt("playerTrain", 0);

		switch (NumRouteLevel)
		{
			case 0:
				{
				}
				break;
			case 1:
				{
					Stats.MapAccess2 = 1;
				}
				break;
			case 2:
				{
					Stats.MapAccess3 = 1;
				}
				break;
			case 3:
				{
					Stats.MapAccess4 = 1;
				}
				break;
		}
	}

	// Use this for initialization
	void Start () {
		if (currentSpawner != -1 && currentPrefab != -1)
		{
			spawners[currentSpawner].trainPrefab = mainPrefab[currentPrefab];
			spawners[currentSpawner].SpawnTrain();
		} else
		{
			// With no spawner chosen, the first spawner is used.
			spawners[0].trainPrefab = mainPrefab[currentPrefab];
			spawners[0].SpawnTrain();
		}
		// Prefab index 2 takes the skinned-mesh loader, and every other index takes the plain skin
		// loader.
		if (currentPrefab == 2)
		{
			SkinLoader.Instance.LoadSkinnedMesh();
		}
		else
		{
			SkinLoader.Instance.LoadSkin();
		}
	}
}
