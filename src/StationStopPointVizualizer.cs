using UnityEngine;

public class StationStopPointVizualizer : MonoBehaviour 
{

    // Use this for initialization
    public Material mat;
    public float speed;
    public AnimationCurve curve;
    private Color col;
    private float val;
	void Start () 
    {
        col = mat.color;
	}
	
	// Update is called once per frame
	void Update () 
    {
        // The curve time wraps at its last key, so the alpha pulse repeats.
        val = curve.Evaluate(Time.timeSinceLevelLoad % curve.keys[curve.length - 1].time);

        col.a = val;
        // This changes the shared material, so every user of it pulses together.
        mat.color = col;
	}
}
