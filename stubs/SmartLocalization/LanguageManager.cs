// Stand-in for the SmartLocalization plug-in: loads a language's key=value file from the game's
// Resources/Localization folder and tells its listeners of the change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SmartLocalization
{
    public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

    public class LanguageManager
    {
        static LanguageManager instance;
        Dictionary<string, string> texts = new Dictionary<string, string>();
        public string defaultLanguage = "en";
        public event ChangeLanguageEventHandler OnChangeLanguage;

        public static LanguageManager Instance { get { return instance ?? (instance = new LanguageManager()); } }
        public static bool HasInstance { get { return instance != null; } }

        public void ChangeLanguage(string languageCode)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization", languageCode + ".txt");
            texts = File.ReadAllLines(file).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
            if (OnChangeLanguage != null) OnChangeLanguage(this);
        }

        public string GetTextValue(string key) { return texts.TryGetValue(key, out string text) ? text : null; }
    }
}
