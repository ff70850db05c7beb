/*
 * Leads the train with a free-moving target that walks a queue of waypoints. Each physics step the
 * target eases toward the head point. When the train's nose comes within damper of the target,
 * that point is used up and the next one becomes current.
 */
using System.Collections.Generic;
using UnityEngine;

public class RouteController : MonoBehaviour
{
    public static RouteController Instance;

    [Header("Нос поезда, от которого считаем расстояние до точки.")]
    public Transform PivotTrain;

    [Header("Цель,куда едем.")]
    public Transform target;

    [Header("Точка куда стремится цель при смене позиции:")]
    public Transform currentPoint;
    public int cur;

    [Header("Актуальный список точек:")]
    public List<Transform> CurrentPoints = new List<Transform>();
    public float damper = 1f;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        if (!target)
        {
            target = Utils.CreateEmpty(transform);
            target.position = transform.position + transform.forward * 10f;
        }

        // The target is unparented so that it does not move with the train it leads.
        target.parent = null;
        RespawnController.Instance.PivotTrain = PivotTrain;
    }

    private void FixedUpdate()
    {
        if (currentPoint)
        {
            target.position = Vector3.Lerp(target.position, currentPoint.position, 5 * Time.deltaTime);

            if (Vector3.Distance(PivotTrain.position, target.position) < damper)
            {
                NextCall();
            }
        }
    }

    private void NextCall()
    {
        // The reached point's itemWay is told first, then the point is dropped, and the new head
        // of CurrentPoints becomes the point to aim at, so the list must still hold another point.
        if (CurrentPoints[0] != null)
        {
            cur++;
            CurrentPoints[0].GetComponent<itemWay>().EndBlock();
            CurrentPoints.Remove(CurrentPoints[0]);
            currentPoint = CurrentPoints[0];
        }
        else
        {
            CDebug.LogError("В методе смены цели NextCall все пошло по пизде");
        }
    }

    private void RestartNum()
    {
        cur = 0;
    }
}
