/*
 * Home screen controller reached through the static current. Start keeps the looping music, plays
 * the ease-in and fades the FadingGroup in after 0.1 s. Each EaseIn also asks ExtInit to set
 * achievements and leaderboards.
 */
using System.Collections;
using UnityEngine;

public class Home : MonoBehaviour {

	public EaseAnimator easeIn;
	public EaseAnimator easeOut;

	public static Home current;

	private void Awake () {
		current = this;
	}

	private IEnumerator Start () {
		ExtInit.Instance.GetComponent<Helper>().GameAudio();
		EaseIn();
		yield return new WaitForSeconds(0.1f);
		FadingGroup.current.Fade(1, 0.6f, true);
	}

	public void EaseIn () {
		easeIn.Play();
        ExtInit.Instance.SetAchievement();
        ExtInit.Instance.SetLeaderboards();
    }

	public void EaseOut (bool fadeSky = true) {
		easeOut.Play();
		if (fadeSky) {
			FadingGroup.current.Fade(0, 0.8f, false);
		}
	}
}
