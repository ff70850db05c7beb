// Stand-in for Unity's PlayerPrefs (no Unity on this machine): typed keys kept in a text file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, object> prefs;
        static bool dirty;

        // The file: PLAYERPREFS_PATH, else playerprefs.txt in the working directory; setting it loads that file.
        public static string FilePath
        {
            // Keys go to a text file with one tab-separated line per key: type letter i, f or s,
            // then key, then value. Unity keeps them in platform storage such as the Windows
            // registry.
            get { return path ?? (path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt"); }
            set { path = value; prefs = null; Load(); }
        }

        static Dictionary<string, object> Load()
        {
            if (prefs != null) return prefs;
            prefs = new Dictionary<string, object>();
            dirty = false;
            if (!File.Exists(FilePath)) return prefs;
            foreach (var line in File.ReadAllLines(FilePath))
            {
                var p = line.Split('\t');
                if (p.Length < 3) continue;
                var key = Unescape(p[1]); var v = Unescape(p[2]);
                prefs[key] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
            }
            return prefs;
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        static void Set(string key, object value) { Load()[key] = value; dirty = true; }
        static T Get<T>(string key, T defaultValue) { return Load().TryGetValue(key, out var v) && v is T t ? t : defaultValue; }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static bool HasKey(string key) { return Load().ContainsKey(key); }

        public static void Save()
        {
            Load();
            var dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllLines(FilePath, prefs.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Escape(kv.Key) + "\t" +
                Escape(kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
            dirty = false;
        }

        // Unity writes the prefs when the player quits.
        static PlayerPrefs() { AppDomain.CurrentDomain.ProcessExit += (s, e) => { if (dirty) Save(); }; }
    }
}
