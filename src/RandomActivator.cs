/*
 * At Start, each item is turned on if a random integer from 1 to 99 is even, which happens for 49
 * of the 99 values.
 */
using UnityEngine;

public class RandomActivator  : MonoBehaviour
{
	// Use this for initialization
	void Start () 
    {
        
        for (int i = 0; i < Items.Length; ++i)
        {
            roll =  Random.Range(1, 100);

            if (roll % 2 == 0)
            {
                Items[i].SetActive(true);
            }
        }

	}



    public GameObject[] Items;

    private float roll;
}
