using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Switches the scene's route triggers so that only one spawner's set is in play.
/// </summary>
public class TTriggerManager : MonoBehaviour
{
    public static TTriggerManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void EnableTriggersOnly(List<TTrigger> list)
    {
        foreach (TTrigger t in FindObjectsOfType<TTrigger>())
        {
            t.enabled = list.Contains(t);
        }
    }
}
