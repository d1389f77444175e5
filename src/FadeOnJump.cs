/*
 * Fades the sprite to half alpha over 0.7 s when the player jumps and snaps it back to full alpha
 * when the player goes idle. It is subscribed to Player's static events only while enabled.
 */
using DG.Tweening;
using UnityEngine;

public class FadeOnJump : MonoBehaviour {

	Tween fade;

	void OnEnable(){
		Player.OnJump += OnJump;
		Player.OnIdle += OnIdle;
		// Starts each enable at full alpha.
		OnIdle ();
	}

	void OnDisable(){
		Player.OnJump -= OnJump;
		Player.OnIdle -= OnIdle;
	}

	void OnJump(){
		fade = GetComponent<SpriteRenderer> ().DOFade (0.5f, 0.7f);
	}

	void OnIdle () {
		// A half-fade still running would override the restored alpha.
		if (fade != null) fade.Kill ();
		GetComponent<SpriteRenderer> ().DOFade (1, 0f);
	}
}
