// Stands in for the GM localization service (GM.Localization): texts by key from data/strings.txt beside the assembly.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace GM.Localization
{
    /// <summary>Instance finds the one T in the scene, or makes an object for it.</summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                    if (instance == null)
                        instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return instance;
            }
        }
    }

    public class LocalizationService : MonoSingleton<LocalizationService>
    {
        static Dictionary<string, string> texts;

        /// <summary>The text for key; a missing key gives the key itself.</summary>
        public string GetTextByKey(string key)
        {
            string text;
            return key != null && Texts().TryGetValue(key, out text) ? text : key;
        }

        /// <summary>Read once: lines "key=text"; blank lines and lines starting with # are skipped.</summary>
        static Dictionary<string, string> Texts()
        {
            if (texts != null)
                return texts;
            texts = new Dictionary<string, string>();
            string path = Path.Combine(AppContext.BaseDirectory, "data", "strings.txt");
            if (!File.Exists(path))
            {
                Debug.Log("localization: no strings file at " + path);
                return texts;
            }
            foreach (var raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                int eq = line.IndexOf('=');
                if (line.Length == 0 || line.StartsWith("#") || eq <= 0)
                    continue;
                texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
            return texts;
        }
    }
}
