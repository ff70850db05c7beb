/*
 * Holds the depot's train and level selection, their prices and the preview display. Choosing an
 * index always updates the preview. It is passed to TrainSpawnManager only when Stats reports it
 * available. Buying deducts Stats.Exp, marks the item available and then chooses it again so the
 * spawn manager picks it up. The train preview is either a texture swap or an instantiated train
 * prefab whose route, passenger, control and controller components are disabled and whose camera
 * and lights objects are deactivated.
 */
using UnityEngine;
using System.Collections.Generic;

public class DepoController : MonoBehaviour
{
    public bool textureMode;

    public bool spawnVagons;

    public int currentLevelNum;
    public int currentTrainNum;

    public int currentPassangersCapacity;
    public int[] trainPrices;
    public int[] levelPrices;

    public List<Train> trainPrefabs;
    public List<Train> vagonPrefabs;

    public Texture2D[] levelTextures;
    public UITexture levelImageHolder;

    public Texture2D[] trainTextures;
    public UITexture trainTextureHolder;

    public Train currentTrain;
    public Train currentVagon;


    public void ChooseTrain(int i)
    {
        currentTrainNum = i;

        SpawnTrain(i);

        if (Stats.IsTrainAvailable(i))
        {
            TrainSpawnManager.currentPrefab = i;
        }
    }

    public void ChooseLevel(int i)
    {
        currentLevelNum = i;

        ShowLevelImage(i);

        if (Stats.IsLevelAvailable(i))
        {
            TrainSpawnManager.currentSpawner = i;
        }
    }

    public void BuyTrain(int i)
    {
        Debug.Log("Buying train: money=" + Stats.Exp + "; price=" + trainPrices[currentTrainNum]+"; diff="+(Stats.Exp - trainPrices[currentTrainNum]));
        // A purchase goes through at an exact balance: Exp 300 with price 300 leaves 0, while Exp
        // 299 is refused and nothing changes.
        if (Stats.Exp - trainPrices[currentTrainNum] >= 0)
        {
            Stats.Exp -= trainPrices[currentTrainNum];
            Stats.MakeTrainAvailable(i);
            ChooseTrain(i);
        }
    }

    public void BuyLevel(int i)
    {
        if (Stats.Exp - levelPrices[currentLevelNum] >= 0)
        {
            Stats.Exp -= levelPrices[currentLevelNum];
            Stats.MakeLevelAvailable(i);
            ChooseLevel(i);
        }
    }

    void SpawnTrain(int i)
    {
        // textures
        if (textureMode)
        {
            trainTextureHolder.mainTexture = trainTextures[i];
        }
        else // objects
        {
            // DestroyImmediate removes the previous preview at once, so only one preview train
            // exists when the new one is spawned.
            if (currentTrain) DestroyImmediate(currentTrain.gameObject);
            if (currentVagon) DestroyImmediate(currentVagon.gameObject);


            currentTrain = Instantiate(trainPrefabs[i], new Vector3(transform.position.x, transform.position.y + 0.38f, transform.position.z), transform.rotation);
            // Disabling these parts keeps the preview still. It takes no input and does not render
            // through its own camera.
            currentTrain.enabled = false;
            currentTrain.GetComponent<RouteController>().enabled = false;
            currentTrain.GetComponentInChildren<TrainPassangersHolder>().enabled = false;
            currentTrain.GetComponentInChildren<TrainUserControls>().enabled = false;
            currentTrain.GetComponentInChildren<TrainController>().enabled = false;
            currentTrain.GetComponentInChildren<Camera>().gameObject.SetActive(false);
            currentTrain.GetComponentInChildren<TrainLights>().gameObject.SetActive(false);

            if (spawnVagons)
            {
            }
        }
    }

    void ShowLevelImage(int i)
    {
        levelImageHolder.mainTexture = levelTextures[i];

    }
}
