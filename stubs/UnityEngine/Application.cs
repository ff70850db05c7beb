// Stand-in for Unity's Application, Screen, Debug and Resources (no Unity on this machine).
using System;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SystemLanguage { English, Russian }

    public static class Application
    {
        public static bool isEditor { get { return false; } }
        public static SystemLanguage systemLanguage
        {
            // Read from the LANG variable, and any value not starting with "ru" gives English,
            // whereas Unity reports the device language.
            get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ru") ? SystemLanguage.Russian : SystemLanguage.English; }
        }
        public static int loadedLevel { get { return SceneManager.GetActiveScene().buildIndex; } }
        public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280×720 here, not the real window size as in Unity.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Debug
    {
        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
        public static void Log(object message) { Console.WriteLine(Text(message)); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + Text(message)); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + Text(message)); }
        public static void LogError(object message, Object context) { LogError(message); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        // Files shipped in src/Resources are copied next to the build as Resources/<path>.<ext>.
        public static Object Load(string path) { return Load<Object>(path); }
        public static T Load<T>(string path) where T : Object
        {
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            foreach (var f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
                if (Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path))
                    return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(f) } as T;
            return null;
        }
    }
}
