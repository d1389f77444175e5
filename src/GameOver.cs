/*
 * Runs the game-over screen. Start resets time scale, stops recording, plays the ease-in and,
 * after 0.1 s, fades the shared FadingGroup in. EaseOut plays the exit animation and fades the
 * group out unless fadeSky is false.
 */
using System.Collections;
using UnityEngine;

public class GameOver : MonoBehaviour {

	public EaseAnimator easeIn;
	public EaseAnimator easeOut;

	public static GameOver current;

	private void Awake() {
		current = this;
	}

	private IEnumerator Start () {
		// Reset first because WaitForSeconds below counts scaled time and would never finish at a
		// time scale of 0.
		Time.timeScale = 1;
		ExtInit.Instance.StopRecording();
		EaseIn();
		yield return new WaitForSeconds(0.1f);
		FadingGroup.current.Fade(1, 0.6f, true);
	}

	public void EaseIn () {
		easeIn.Play();
	}

	public void EaseOut (bool fadeSky = true) {
		easeOut.Play();
		if (fadeSky) {
			FadingGroup.current.Fade(0, 0.8f, false);
		}
	}
}
