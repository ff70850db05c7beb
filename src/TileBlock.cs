/*
 * A pooled track tile. ChangePosition shows its model, puts it at WayController's build cursor,
 * moves the cursor to this tile's EndPos and adds its waypoints to RouteController's queue. Once
 * ActiveBlock is set, every physics step checks whether the player is farther away than the tile's
 * length. If so, the tile hides itself, goes back to its pool and asks for the next tile.
 */
using System.Collections.Generic;
using UnityEngine;

public class TileBlock : MonoBehaviour
{
    [Header("Тип блока:")]
    public TypeBlock ItemType;
    [Header("Обрабатывать дистанцию с поездом:")]
    public bool ActiveBlock;
    [Header("Позиция поезда игрока:")]
    public Transform player;
    [Header("Стартовая точка блока:")]
    public Transform StartPos;
    [Header("Конечная точка блока:")]
    public Transform EndPos;
    [Header("Модель:")]
    public GameObject Model;
    [Header("Список точек:")]
    public List<Transform> WayPoints = new List<Transform>();
    [Header("Точка респауна на станции. Если этот блок - станция:")]
    public Transform RespPoint;
    public GameObject[] TriggersStation;

    private float lenghtBegin;
    private float lenghtTile;
    public float rotationTile;

    private void OnEnable()
    {
        Model.SetActive(false);
    }

    private void Awake()
    {
        // The length is taken along world z only, from where the transforms are at Awake.
        // lenghtBegin keeps it as the distance at which the tile is released.
        lenghtTile = EndPos.position.z - StartPos.position.z;
        lenghtBegin = lenghtTile;
    }

    private void Start()
    {
    }

    private void FixedUpdate()
    {
        if (ActiveBlock)
        {
            DistanceCheck();
        }
    }

    private void DistanceCheck()
    {
        if (Vector3.Distance(transform.position, player.position) > lenghtBegin)
        {
            ActiveBlock = false;
            Model.SetActive(false);
            WayController.Instance.ReturnBlock(ItemType);
            WayController.Instance.GenerateWay();
        }
    }

    public void ChangePosition()
    {
        Model.SetActive(true);
        transform.position = new Vector3(WayController.Instance.EndBuild.position.x, WayController.Instance.EndBuild.position.y, WayController.Instance.EndBuild.position.z);
        transform.rotation = Quaternion.Euler(WayController.Instance.EndBuild.eulerAngles.x, WayController.Instance.EndBuild.eulerAngles.y, WayController.Instance.EndBuild.eulerAngles.z);
        // The end point's yaw is passed to the cursor, so the next tile is laid facing the way
        // this one exits.
        rotationTile = EndPos.rotation.eulerAngles.y;
        WayController.Instance.BuildWay(EndPos.position, rotationTile);

        SetWayPoint();
    }

    public void SetWayPoint()
    {
        for (int i = 0; i < WayPoints.Count; i++)
        {
            RouteController.Instance.CurrentPoints.Add(WayPoints[i]);
        }
    }

    public void SetTriggers(bool inputEnable)
    {
        foreach (var item in TriggersStation)
        {
            item.SetActive(inputEnable);
        }
    }

    public enum TypeBlock
    {
        Linear,
        Turn,
        Station
    }
}
