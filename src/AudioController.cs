/*
 * Keeps global audio on or off across sessions: Start applies the stored "audio" preference to
 * AudioListener.volume and labels a child text, and SwitchAudio flips and saves it.
 */
using UnityEngine;
using TMPro;

public class AudioController : MonoBehaviour
{

    private TextMeshProUGUI label;
    private string state;


    void Start()
    {
        AudioListener.volume = PlayerPrefs.GetInt("audio", 1);

        state = AudioListener.volume == 0 ? "AUDIOOFF" : "AUDIOON";

        label = GetComponentInChildren<TextMeshProUGUI>();

        if(label == null)
        {
            return;
        }

        label.font = ExtInit.Instance.font;
        label.fontStyle = FontStyles.UpperCase;
        label.text = Translator.Translate(state);
    }

    public void SwitchAudio()
    {
        // Only a volume of exactly 1 turns off; any other value becomes 1.
        AudioListener.volume = AudioListener.volume == 1 ? 0 : 1;
        state = AudioListener.volume == 0 ? "AUDIOOFF" : "AUDIOON";
        PlayerPrefs.SetInt("audio", (int)AudioListener.volume);
        if (label == null)
        {
            return;
        }
        label.text = Translator.Translate(state);
    }
}
