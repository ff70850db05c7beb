/*
 * Spawns passengers at random points inside a collider, placed at the spawner's height, and gives
 * each that collider and the station. GetTarget picks destinations from the same area.
 */
using System.Collections.Generic;
using UnityEngine;

public class PassangerSpawner : MonoBehaviour
{
    public PassangerController[] passangerPrefabs;
    public Collider col;
    public int NumPeoples;

    public List<PassangerController> SpawnPassangers(int count, Station station)
    {
        List<PassangerController> spawned=new List<PassangerController>();

        if(NumPeoples>0)
        {
            // Spawns NumPeoples passengers; if it is zero or less, an empty list is returned.
            for(int i=0;i<NumPeoples;i++)
            {
                Vector3 pos = Utils.GetRandomPositionInsideCollider(col);
                // Keeps each spawn at the spawner's height rather than the collider's random
                // height.
                pos.y=transform.position.y;

                PassangerController pc = Instantiate(passangerPrefabs[Random.Range(0,passangerPrefabs.Length)], pos, Quaternion.identity);
                pc.col = col;
                pc.station = station;

                spawned.Add(pc);
            }
        }

        return spawned;
    }

    public Vector3 GetTarget()
    {
        Vector3 pos = Utils.GetRandomPositionInsideCollider(col);
        pos.y = transform.position.y;

        return pos;
    }
}
