using UnityEngine;

/// <summary>
/// Marks a station's automatic passengers; StationEnter only holds a reference to it.
/// </summary>
public class PassengersAuto : MonoBehaviour
{
}
