/*
 * Only logs the requested time; no notification is scheduled.
 */
using System;
using UnityEngine;

public static class EnergyPush {
	public static void Notificate(System.DateTime date)
    {
        Debug.Log("trying to notificate use at " + date);
    }
}
