// Stand-in for TextMeshPro (not its code): text components that hold what the scripts set.
using UnityEngine;

namespace TMPro
{
    public class TMP_FontAsset : ScriptableObject { }

    public enum FontStyles { Normal = 0, Bold = 1, Italic = 2, UpperCase = 16 }

    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text = "";
        public TMP_FontAsset font;
        public FontStyles fontStyle;
        public float fontSize = 36;
        public bool enableAutoSizing;

        public void ForceMeshUpdate() { }
    }

    public class TextMeshPro : TMP_Text { }

    public class TextMeshProUGUI : TMP_Text { }
}
