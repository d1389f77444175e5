using SmartLocalization;

/// <summary>
/// The text of a key in the language that LanguageManager holds.
/// </summary>
public class Translator
{
    public static string Translate(string key)
    {
        return LanguageManager.Instance.GetTextValue(key);
    }
}
