/*
 * Counts passengers and accumulated bad points and rates the level one to three stars from the
 * ratio of passengers times 100 to bad points.
 */
using UnityEngine;

public class LevelProgress : MonoBehaviour
{

    public int totalPassangersCount = 0;

    //integrated over time
    public float badPoints = 0;

    void Start()
    {

    }

    void Update()
    {

    }

    public void AddPassanger()
    {
        totalPassangersCount += 1;
    }

    public void AddBadPoints(float count)
    {
        badPoints += count;
    }

    public int CalculateStars()
    {

        //HACK to be sure of no devision by zero
        if (badPoints == 0)
        {
            // The field itself is overwritten with epsilon, so it stays nonzero afterwards.
            badPoints = float.Epsilon;
        }

        // Example: 4 passengers and 50 bad points give 400/50 = 8, which is two stars. With no bad
        // points, any passenger gives a huge ratio and three stars, while zero passengers give 0
        // and one star.
        float score = totalPassangersCount * 100;

        if ((score / badPoints) >= 10f)
        {
            return 3;
        }
        else if ((score / badPoints) >= 5f)
        {
            return 2;
        }
        else
        {
            return 1;
        }
    }
}
