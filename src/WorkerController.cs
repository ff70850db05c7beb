using UnityEngine;

public class WorkerController : MonoBehaviour 
{
    public Animator		animControl;
	public NavMeshAgent worker;
    public Transform[]  points;
    private int num;
	
	void Start () 
    {
        // A float range cast to int gives an index from 0 to Length−1.
        num = (int)UnityEngine.Random.Range(0f, points.Length);
        worker.SetDestination(points[num].position);
    }
    
    void Update()
    {
        animControl.SetFloat("Forward", worker.speed);

        // A new random point is picked whenever the current one is within 1 unit, and that may be
        // the same point again.
        if (worker.remainingDistance < 1)
        {
            num = (int)UnityEngine.Random.Range(0f, points.Length);
            worker.SetDestination(points[num].position);
        }

    }
}
