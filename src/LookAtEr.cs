using UnityEngine;

public class LookAtEr : MonoBehaviour {

    public Transform target;
	// Use this for initialization
	void Start () {
		
	}
	
    void LateUpdate()
    {

        // Runs in LateUpdate so it aims after the target has moved in this frame.
        transform.LookAt(target);
    }
}
