/*
 * Gameplay scene hub reached through the static current. Start switches to the looping music
 * through Helper. EaseOut plays the exit animation and fades the FadingGroup out unless fadeSky is
 * false.
 */
using UnityEngine;

public class GamePlayScene : MonoBehaviour {

	public EaseAnimator easeIn;
	public EaseAnimator easeOut;

	public static GamePlayScene current;

	private void Awake () {
		current = this;
	}

	private void Start () {
		ExtInit.Instance.GetComponent<Helper>().GameAudio();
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
