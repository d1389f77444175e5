/*
 * Shows lives as heart images, reached through the static current. Init runs in Awake: it brings
 * all hearts back to full opacity, sets Player.health to 2, and dims the hearts at index health
 * and above to 20% alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthUI : MonoBehaviour {

	public Image[] hearts;
	public static HealthUI current;

	private void Awake () {
		current = this;
		Init();
	}

	public void Init(){
		foreach (Image heart in hearts){
			heart.CrossFadeAlpha(1, 0, true);
		}
		Player.health = 2;
		UpdateLife();
	}

	public void UpdateLife () {
		// Walks down from the last heart to index health, so with three hearts and health 2 only
		// the third is dimmed. Nothing here brightens a heart again.
		for (int i = hearts.Length - 1; i >= Player.health; i--) {
			hearts[i].CrossFadeAlpha(0.2f, 0, true);
		}
	}
}
