/*
 * Walks a NavMesh agent between randomly picked points, choosing a new one once within 1 unit of
 * the target, and feeds its speed to the animator's Forward parameter.
 */
using UnityEngine;

public class WorkerController : MonoBehaviour 
{
    public Animator		animControl;
	public NavMeshAgent worker;
    public Transform[]  points;
    private int pointIndex;
	
	void Start () 
    {
        // The int range excludes its maximum, so the index runs from 0 to Length−1.
        pointIndex = UnityEngine.Random.Range(0, points.Length);
        worker.SetDestination(points[pointIndex].position);
    }
    
    void Update()
    {
        animControl.SetFloat("Forward", worker.velocity.magnitude);

        if (worker.remainingDistance < 1)
        {
            pointIndex = UnityEngine.Random.Range(0, points.Length);
            worker.SetDestination(points[pointIndex].position);
        }

    }
}
