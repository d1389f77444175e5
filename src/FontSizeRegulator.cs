/*
 * Gives every child TextMeshPro text one shared size: the smallest any of them reports after a
 * forced mesh update, fixed by turning auto-sizing off.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FontSizeRegulator : MonoBehaviour {

	private void Start () {

		// bigger value = smaller font
		float minValue = 5000;
		TextMeshProUGUI[] textFields = GetComponentsInChildren<TextMeshProUGUI>();

		// search for smallest font size
		foreach (TextMeshProUGUI textfield in textFields) {
			// The forced update comes first so that auto-sized fields report their fitted size
			// rather than an older one.
			textfield.ForceMeshUpdate();
			if (textfield.fontSize < minValue) {
				minValue = textfield.fontSize;
			}
		}

		// update fontsizes
		foreach (TextMeshProUGUI textfield in textFields) {
			textfield.enableAutoSizing = false;
			textfield.fontSize = minValue;
		}
	}
}
