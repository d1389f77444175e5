using UnityEngine;

public class CharacterSet : MonoBehaviour {

    /// <summary>
    /// Holds the Character Sprites References
    /// </summary>
    public Sprite[] characters;

    /// <summary>
    /// Runs in Awake so the sprites are loaded before Character.Start reads them.
    /// </summary>
    void Awake ()
    {
        characters = Resources.LoadAll<Sprite>("Characters");

        // Falls back to a default name when none is saved.
        if (Helper.IsEmptyString(Player.character))
        {
            Player.character = "0walter";
        }
	}
}
