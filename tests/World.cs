// Test helpers: each test starts from a fresh world, as a new start of the game would be, with the
// example's scenes registered and its own empty PlayerPrefs file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class World
{
    static Dictionary<FieldInfo, object> statics;

    public static void Fresh()
    {
        EngineLoop.Reset();
        // The game's statics (and the ad SDK's) go back to what a new process starts with.
        var fields = typeof(GameController).Assembly.GetTypes().Concat(typeof(AMEvents.Ad).Assembly.GetTypes().Where(t => t.Namespace == "AMEvents"))
            .Where(t => !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsInitOnly && !f.IsLiteral);
        if (statics == null) statics = fields.ToDictionary(f => f, f => f.GetValue(null));
        foreach (var s in statics) s.Key.SetValue(null, s.Value);
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "subway-test-" + Guid.NewGuid().ToString("N") + ".txt");
        Scenes.RegisterAll();
    }

    // Loads a scene at once and runs its first frame.
    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        EngineLoop.Step();
    }

    // What the host does with one command line (call, click, cross, slide, key, wait).
    public static void Do(params string[] commands)
    {
        foreach (var c in commands) Host.Run(c);
    }

    public static T Get<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    // The text shown by the active label or UI text on the object of that name.
    public static string Text(string name)
    {
        var go = GameObject.Find(name);
        if (go == null) return null;
        var label = go.GetComponent<UILabel>();
        if (label) return label.text;
        var text = go.GetComponent<UnityEngine.UI.Text>();
        return text ? text.text : null;
    }
}
