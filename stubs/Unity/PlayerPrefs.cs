// Stand-in for Unity's PlayerPrefs (the engine is not on this machine): in memory, saved to EngineHost.PrefsFile when set.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();

        // One line a key: type letter, key and value, tab-separated and backslash-escaped.
        public static void Save()
        {
            // With no PrefsFile set, Save keeps values only in memory, whereas Unity writes them
            // to its platform store.
            if (EngineHost.PrefsFile == null) return;
            File.WriteAllLines(EngineHost.PrefsFile, prefs.Select(kv =>
                (kv.Value is int ? "i" : "s") + "\t" + Esc(kv.Key) + "\t" + Esc(System.Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
        }

        internal static void Load(string file)
        {
            if (!File.Exists(file)) return;
            prefs.Clear();
            foreach (string line in File.ReadAllLines(file))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                string v = Unesc(p[2]);
                prefs[Unesc(p[1])] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : v;
            }
        }

        static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unesc(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length) { c = s[++i]; c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c; }
                b.Append(c);
            }
            return b.ToString();
        }
    }
}
