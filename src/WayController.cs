/*
 * Lays an endless tunnel from pooled TileBlock objects, with EndBuild as the build cursor. Each
 * laid tile moves to the cursor, then moves the cursor to its own end. Linear and turn tiles move
 * from frontTunnel or turnTunnel into CurrentBlock and return to the back of their pool once the
 * train passes. A station is laid after LenghtTunnel tiles. After the first station, tiles are
 * also recorded in RespBlock so RebuildBlocks can lay them again after a respawn.
 */
using System.Collections.Generic;
using UnityEngine;

public class WayController : MonoBehaviour
{
    public static WayController Instance;

    [Header("Корневой объект куда перетаскиваем поезд и блоки:")]
    public Transform RootTransform;
    [Header("Объект где хранятся не нужные блоки:")]
    public Transform ListTransform;

    [Header("Включение генерации кривого пути:")]
    public bool TurnRoute;
    [Header("Включение отправки блоков в лист респауна:")]
    public bool RespList;

    [Header("Последний стартовый блок на карте:")]
    public Transform LastBlock;
    [Header("Объект последней точки куда спаунить:")]
    public Transform EndBuild;
    [Header("Длина перегона:")]
    public int LenghtTunnel;
    [Header("Сколько блоков проехали между станциями:")]
    public int CurrentLenght;
    [Header("Сколько блоков заспауним на старте:")]
    public int StartBlocks;
    [Header("Сколько всего станций на линии:")]
    public int LenghtLine;
    [Header("Сколько всего моделей станций:")]
    public int LenghtStations;
    [Header("Индекс следующей станции:")]
    public int StationsCount;
    [Header("Через сколько будем генерить поворотный блок:")]
    public int LenghtLinear;
    private int countLinear;
    private int count;

    [Header("Действующий лист блоков:")]
    public List<TileBlock> CurrentBlock = new List<TileBlock>();
    [Header("Блоки прямых туннелей:")]
    public List<TileBlock> frontTunnel = new List<TileBlock>();
    [Header("Блоки поворотных туннелей:")]
    public List<TileBlock> turnTunnel = new List<TileBlock>();
    [Header("Блоки станций:")]
    public List<TileBlock> StationBlock = new List<TileBlock>();
    [Header("Временный лист блоков для респауна:")]
    public List<TileBlock> RespBlock = new List<TileBlock>();

    private void Awake()
    {
        Instance = this;
        EndBuild.position = new Vector3(LastBlock.position.x, LastBlock.position.y, LastBlock.position.z);
        CurrentLenght = 0;
        // Start tiles are laid one at a time, 0.2 s after Awake and then every 0.4 s.
        InvokeRepeating("StartLoad", 0.2f, 0.4f);
    }

    private void StartLoad()
    {
        // Each call removes the block it lays from frontTunnel, so the next one is always first.
        LoadLinear(0);
        count++;

        // With StartBlocks of 3, the third call brings count to 3, which exceeds 2, so the repeat
        // is cancelled and count reset. A StartBlocks of 0 still lays one tile.
        if (count > StartBlocks - 1)
        {
            count = 0;
            CancelInvoke("StartLoad");
        }
    }

    public void GenerateWay()
    {
        // BuildWay raises CurrentLenght for each tile laid, and RespawnStation resets it after the
        // station, so a station follows every LenghtTunnel tunnel tiles.
        if (CurrentLenght < LenghtTunnel)
        {
            RespawnTunnel();
        }
        else
        {
            RespawnStation();
        }
    }

    public void BuildWay(Vector3 Pos, float rot)
    {
        // Called from TileBlock.ChangePosition; the cursor keeps only the yaw of the tile's end.
        CurrentLenght++;
        EndBuild.position = Pos;
        EndBuild.rotation = Quaternion.Euler(0, rot, 0);
    }

    public void RespawnTunnel()
    {
        // With LenghtLinear of 3, countLinear reaches 4 on every fourth tunnel tile, which becomes
        // a turn, and the three before it are linear.
        countLinear++;
        if (countLinear > LenghtLinear)
        {
            countLinear = 0;

            // With every turn block placed, or none configured, a linear block is laid instead.
            if (turnTunnel.Count > 0)
            {
                LoadTurn(Random.Range(0, turnTunnel.Count));
            }
            else
            {
                LoadLinear(Random.Range(0, frontTunnel.Count));
            }
        }
        else
        {
            LoadLinear(Random.Range(0, frontTunnel.Count));
        }
    }

    private int ChangeNumInput(int input)
    {
        // Turns a station counter into a model index: 0 and 2 pass through unchanged, and any
        // other value gives 1.
        if (input == 0 || input == 2)
        {
            return input;
        }
        else
        {
            return 1;
        }
    }

    public void RespawnStation()
    {
        // StationsCount runs from 0 to LenghtLine minus 1; when it wraps back to 0, the finish is
        // marked as ready.
        int i = ChangeNumInput(StationsCount);
        LoadStation(i);
        StationsCount++;
        if (StationsCount > LenghtLine - 1)
        {
            StationsCount = 0;
            GameController.Instance.ReadyFinish = true;
        }
        CurrentLenght = 0;
    }

    public void LoadLinear(int index)
    {
        if (RespList)
        {
            // RespBlock receives tiles in the order they are laid, which is the order
            // RebuildBlocks uses to chain them.
            RespBlock.Add(frontTunnel[index]);
        }
        CurrentBlock.Add(frontTunnel[index]);
        CurrentBlock[CurrentBlock.Count - 1].ChangePosition();
        CurrentBlock[CurrentBlock.Count - 1].transform.SetParent(RootTransform);
        frontTunnel.Remove(frontTunnel[index]);
    }

    public void LoadTurn(int index)
    {
        if (RespList)
        {
            RespBlock.Add(turnTunnel[index]);
        }
        CurrentBlock.Add(turnTunnel[index]);
        CurrentBlock[CurrentBlock.Count - 1].ChangePosition();
        CurrentBlock[CurrentBlock.Count - 1].transform.SetParent(RootTransform);
        turnTunnel.Remove(turnTunnel[index]);
    }

    public void LoadStation(int index)
    {
        // Station tiles are not taken out of StationBlock, so a model index can be laid again. The
        // station is also recorded for respawn and turns on RespList for the tiles that follow.
        CurrentBlock.Add(StationBlock[index]);
        RespawnController.Instance.StationResp.Add(StationBlock[index]);
        RespawnController.Instance.RespPoint = StationBlock[index].GetComponent<TileBlock>().RespPoint;
        CurrentBlock[CurrentBlock.Count - 1].ChangePosition();
        CurrentBlock[CurrentBlock.Count - 1].transform.SetParent(RootTransform);
        RespList = true;
    }

    public void ReturnBlock(TileBlock.TypeBlock item)
    {
        // Every case recycles CurrentBlock[0], the oldest laid tile, whichever tile made the call.
        // The type only chooses the receiving pool, and station tiles go to none.
        switch (item)
        {
            case TileBlock.TypeBlock.Linear:
                CurrentBlock[0].transform.SetParent(ListTransform);
                frontTunnel.Add(CurrentBlock[0]);
                CurrentBlock.Remove(CurrentBlock[0]);
                break;
            case TileBlock.TypeBlock.Turn:
                CurrentBlock[0].transform.SetParent(ListTransform);
                turnTunnel.Add(CurrentBlock[0]);
                CurrentBlock.Remove(CurrentBlock[0]);
                break;
            case TileBlock.TypeBlock.Station:
                CurrentBlock[0].transform.SetParent(ListTransform);
                CurrentBlock.Remove(CurrentBlock[0]);
                break;
            default:
                CDebug.LogError("В методе ReturnBlock все пошло по пизде.");
                break;
        }
    }

    public void RebuildBlocks()
    {
        // Starting from the cursor that RespawnStation put at the station's end, each recorded
        // tile moves to the cursor and then moves the cursor to its EndPos, chaining the tiles in
        // list order.
        foreach (var item in RespBlock)
        {
            item.transform.position = new Vector3(EndBuild.position.x, EndBuild.position.y, EndBuild.position.z);
            item.transform.rotation = Quaternion.Euler(EndBuild.eulerAngles.x, EndBuild.eulerAngles.y, EndBuild.eulerAngles.z);
            EndBuild.position = new Vector3(item.EndPos.position.x, item.EndPos.position.y, item.EndPos.position.z);
            EndBuild.rotation = Quaternion.Euler(item.EndPos.eulerAngles.x, item.EndPos.eulerAngles.y, item.EndPos.eulerAngles.z);
        }
    }
}
