/*
 * Singleton counter text showing the stored "diamonds" count, 0 when unset; Diamond calls UpdateUI
 * after each pickup.
 */
using UnityEngine;
using TMPro;

public class Diamonds : MonoBehaviour
{

    public static Diamonds current;


    void Awake()
    {
        current = this;
    }


    void Start()
    {
        UpdateUI();
    }

    public void UpdateUI()
    {
        GetComponent<TextMeshProUGUI>().text = PlayerPrefs.GetInt("diamonds").ToString();
    }
}
