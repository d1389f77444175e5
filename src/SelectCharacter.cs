using TMPro;
using UnityEngine;

/// <summary>
/// The characters screen's select button: selects an owned character and buys the others for
/// ExtInit.characterPrice diamonds. The default character is always owned.
/// </summary>
public class SelectCharacter : MonoBehaviour
{
    public static SelectCharacter current;
    public static string character;

    private void Awake()
    {
        current = this;
        // Character's index is kept across visits, and so is the character it shows.
        if (character == null)
            character = Player.character;
    }

    private void Start()
    {
        UpdateButton();
    }

    bool Owned()
    {
        return character == "0walter" || PlayerPrefs.GetInt(character) == 1;
    }

    public void UpdateButton()
    {
        GetComponentInChildren<TextMeshProUGUI>().text = Owned() ? "SELECT" : ExtInit.Instance.characterPrice.ToString();
    }

    public void Select()
    {
        if (Owned())
        {
            Player.character = character;
        }
        else if (PlayerPrefs.GetInt("diamonds") >= ExtInit.Instance.characterPrice)
        {
            PlayerPrefs.SetInt("diamonds", PlayerPrefs.GetInt("diamonds") - ExtInit.Instance.characterPrice);
            PlayerPrefs.SetInt(character, 1);
            Diamonds.current.UpdateUI();
        }
        UpdateButton();
    }
}
