// Stand-in for SmartLocalization (not its code): LanguageManager reads plain language files,
// Resources/Localization/<code>.txt with one KEY=text a line.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SmartLocalization
{
    public class LanguageManager
    {
        static LanguageManager instance;
        Dictionary<string, string> texts = new Dictionary<string, string>();

        public static LanguageManager Instance => instance ??= new LanguageManager();

        public static void SetDontDestroyOnLoad() { }

        public void ChangeLanguage(string code)
        {
            var file = Path.Combine(UnityEngine.Resources.root, "Localization", code + ".txt");
            texts = File.ReadAllLines(file).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
        }

        public string GetTextValue(string key) => texts.TryGetValue(key, out var text) ? text : null;
    }
}
