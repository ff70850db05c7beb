/*
 * Shows a number of passenger figures that matches the passenger count in holderController, capped
 * at eight. Start hides all of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class PeopleInTrain : MonoBehaviour {

    public GameObject[] peopleInTrain = new GameObject[9];
    public List<GameObject> listPeople = new List<GameObject>();

    public TrainPassangersHolder holderController;

    private int numPeople;

    private int index;
    private int n;

    void Start () {
        foreach (GameObject go in peopleInTrain)
        {
            go.SetActive(false);
        }
    }

    /// <summary>
    /// Refills listPeople on each call and clears it afterwards, so repeated calls do not pile up
    /// entries. For example, 12 passengers show 8 figures and 3 passengers show 3.
    /// </summary>
    public void CheckPeopleAfter()
    {
        numPeople = holderController.passangers.Count;
        foreach (GameObject go in peopleInTrain)
        {
            go.SetActive(false);
            listPeople.Add(go);
        }
        if(numPeople > 8)
        {
            numPeople = 8;
        }
        n = numPeople;
        for (int i = 0; i < numPeople; i++)
        {
            // Random.Range on ints excludes the upper bound, and n drops by one with each removal,
            // so every index stays inside the shrinking list.
            index = Random.Range(0, n);
            listPeople[index].SetActive(true);
            listPeople.Remove(listPeople[index]);
            n -= 1;
        }
        listPeople.Clear();
    }
}
