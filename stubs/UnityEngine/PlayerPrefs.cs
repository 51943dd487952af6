// Stand-in for Unity's PlayerPrefs: int and string values kept in a text file (PlayerPrefs.FilePath), one "i|s<TAB>key<TAB>value" line each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Only int and string values are kept, and there is no DeleteKey, unlike Unity, which also
    /// offers GetFloat, SetFloat and DeleteKey.
    /// </summary>
    public static class PlayerPrefs
    {
        static string path = Environment.GetEnvironmentVariable("GAME_PREFS") ?? Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.txt");
        static Dictionary<string, object> values;

        /// <summary>Stand-in: where Save writes. Setting it makes the next use read that file.</summary>
        public static string FilePath
        {
            get { return path; }
            set { path = value; values = null; }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                    Reload();
                return values;
            }
        }

        /// <summary>Stand-in: forgets unsaved changes and reads the file again.</summary>
        public static void Reload()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(path))
                return;
            foreach (var line in File.ReadAllLines(path))
            {
                var parts = line.Split('\t');
                if (parts.Length != 3)
                    continue;
                var key = Unescape(parts[1]);
                var value = Unescape(parts[2]);
                int i;
                if (parts[0] == "i" && int.TryParse(value, out i))
                    values[key] = i;
                else if (parts[0] == "s")
                    values[key] = value;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int i ? i : defaultValue;
        }

        /// <summary>
        /// Changes stay in memory until Save is called; unlike Unity, nothing here writes them to
        /// disk when the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; }

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value) { Values[key] = value ?? ""; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteAll() { Values.Clear(); }

        public static void Save()
        {
            var text = new StringBuilder();
            foreach (var pair in Values)
                text.Append(pair.Value is int ? "i" : "s").Append('\t').Append(Escape(pair.Key)).Append('\t')
                    .Append(Escape(Convert.ToString(pair.Value, System.Globalization.CultureInfo.InvariantCulture))).Append('\n');
            var dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            File.WriteAllText(path, text.ToString());
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            var text = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    text.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else
                    text.Append(c);
            }
            return text.ToString();
        }
    }
}
