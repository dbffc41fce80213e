// Stand-in for the SmartLocalization plug-in's LanguageManager. The texts are the game's own data:
// one `key=value` file a language, src/Localization/<code>.txt, copied beside the build.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SmartLocalization
{
    public class LanguageManager : MonoBehaviour
    {
        static LanguageManager instance;
        readonly Dictionary<string, string> texts = new Dictionary<string, string>();
        readonly List<string> keys = new List<string>();

        public event Action<LanguageManager> OnChangeLanguage;

        public static bool HasInstance => instance != null;

        /// <summary>Made on first use, on its own kept object, with English loaded.</summary>
        public static LanguageManager Instance
        {
            get
            {
                if (instance == null)
                {
                    var holder = new GameObject("LanguageManager");
                    DontDestroyOnLoad(holder);
                    instance = holder.AddComponent<LanguageManager>();
                    instance.Load("en");
                }
                return instance;
            }
        }

        /// <summary>Throws for a language that has no data.</summary>
        void Load(string languageCode)
        {
            string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localization", languageCode + ".txt"));
            texts.Clear();
            keys.Clear();
            foreach (string line in lines)
            {
                int split = line.IndexOf('=');
                if (split <= 0) continue;
                string key = line.Substring(0, split);
                if (!texts.ContainsKey(key)) keys.Add(key);
                texts[key] = line.Substring(split + 1);
            }
        }

        public void ChangeLanguage(string languageCode)
        {
            Load(languageCode);
            OnChangeLanguage?.Invoke(this);
        }

        /// <summary>An empty string for a key the language lacks.</summary>
        public string GetTextValue(string key) => texts.TryGetValue(key, out string text) ? text : string.Empty;

        public List<string> GetAllKeys() => new List<string>(keys);
    }
}
