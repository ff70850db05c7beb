/*
 * Scene helpers: empty child transforms, random points in a collider, and a nearest-first
 * comparer.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Utils
{
    public static Transform CreateEmpty(Transform parent = null)
    {
        Transform t = new GameObject("Empty").transform;
        // Passing false leaves it at the parent's origin; a null parent means the scene root.
        t.SetParent(parent, false);
        return t;
    }

    public static Vector3 GetRandomPositionInsideCollider(Collider col)
    {
        // Size (4,0,2) gives x in -2..2, y 0 and z in -1..1, then TransformPoint applies the
        // object's transform.
        Vector3 h = col.size / 2;
        return col.transform.TransformPoint(col.center + new Vector3(Random.Range(-h.x, h.x), Random.Range(-h.y, h.y), Random.Range(-h.z, h.z)));
    }

    /// <summary>
    /// Sorts transforms nearest to pos first.
    /// </summary>
    public class TransformDistanceCompararer : IComparer<Transform>
    {
        Vector3 pos;

        public TransformDistanceCompararer(Vector3 pos)
        {
            this.pos = pos;
        }

        public int Compare(Transform a, Transform b)
        {
            return Vector3.Distance(a.position, pos).CompareTo(Vector3.Distance(b.position, pos));
        }
    }
}
