/*
 * Fades the alpha of all child SpriteRenderers by tweening one static transparency value with
 * DOTween. While a fade runs, that value is copied to the children every frame. A rising tween
 * only raises child alpha and a falling one only lowers it, so no child moves against the tween.
 * FollowPlayer's events drive it: a far camera jump fades to 0, and arrival fades back to 1.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FadingGroup : MonoBehaviour {

	public static FadingGroup current;

	/// <summary>
	/// Static, so it is shared by every instance. Awake resets it to 0.
	/// </summary>
	static float transparency = 0f;

	Tween tweener;
	bool isFadingIn, isFadingOut;
    public bool AutoFadeIn = false; //判断游戏是否进入gameover后，重新加载gameplay时，使用动画过度

    public void Fade (float value, float duration, bool from0 = false) {

        //开启界面渐变的动画效果，自动开始的先取消
        if (AutoFadeIn)
        {
            // The auto fade starts from the 0.5 that OnEnable set, so reading the ladder alpha is
            // skipped once.
            AutoFadeIn = false;
        }
        else
        {
            if (SceneManager.GetActiveScene().name == "GAMEPLAY")
            {
                // In GAMEPLAY the fade resumes from the alpha the ladder top currently shows. This
                // requires Manager.ladderTop to exist.
                transparency = Manager.ladderTop.GetComponent<SpriteRenderer>().color.a;
            }
        }

		if (from0) transparency = 0;

		// Example: transparency 1 with a target of 0 sets isFadingIn, and Update then only lowers
		// child alpha.
		isFadingIn = value < transparency;
		isFadingOut = !isFadingIn;

		// A fade still running would write transparency too, and its completion would end this one.
		if (tweener != null) tweener.Kill ();
        // Done clears both flags when the tween completes, which stops Update from writing to
        // children.
        tweener = DOTween.To (()=> transparency, x=> transparency = x, value, duration)
		.OnComplete (Done);
	}

	public static float fadingOutDuration = 0.3f;
	/// <summary>
	/// FollowPlayer waits fadingOutDuration before moving the camera, so the jump happens once the
	/// fade-out ends.
	/// </summary>
	public static float fadingInDuration = 1f;


	void Awake () {
		current = this;
		transparency = 0f; //默认初始的透明值
	}


	bool IsFading () {
		return isFadingIn||isFadingOut;
	}
    
    
	void Update () {
		if (IsFading ()) {
			SpriteRenderer[] children = GetComponentsInChildren<SpriteRenderer> ();
			foreach (SpriteRenderer child in children) {
				float value = 0f;
				if (isFadingOut) {
					// Example: transparency 0.4 and a child alpha of 0.7 leave the child at 0.7,
					// because the larger value wins while rising.
					value = transparency >= child.color.a ? transparency : child.color.a;
				} else {
					if (isFadingIn) {
						value = transparency <= child.color.a ? transparency : child.color.a;
					}
				}
				child.color = new Color (child.color.r, child.color.g, child.color.b, value);
			}
		}
	}

	void Done () {
		isFadingIn = isFadingOut = false;
	}

	void OnEnable () {
		if (AutoFadeIn) {
			transparency = 0.5f;
			Fade (1f, 0.8f);
		}
		FollowPlayer.OnFarTraject += OnFarTraject;
		FollowPlayer.OnCamInPlace += OnCamInPlace;
	}

	void OnDisable () {
		FollowPlayer.OnFarTraject -= OnFarTraject;
		FollowPlayer.OnCamInPlace -= OnCamInPlace;
	}

	void OnCamInPlace () {
		tweener.Pause (); //是否暂停这个动画
		tweener.Kill (); //关闭这个动画的播放
		// Fades back to full alpha over fadingInDuration once the camera has arrived.
		Fade (1f, fadingInDuration);
	}

	void OnFarTraject () {
		Fade (0f, fadingOutDuration);
	}

	/// <summary>
	/// 在给定时间内把透明值从起始值插值到目标值，并应用到所有子物体
	/// </summary>
    IEnumerator LerpNumber (float start, float end, float duration) {
		float t = 0.0f;
		float rate = (1.0f/duration);
		while (t < 1.0f) {
			t += Time.deltaTime * rate;
			transparency = Mathf.Lerp (start, end, t);

            SpriteRenderer[] children = GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer child in children)
            {
                child.color = new Color(child.color.r, child.color.g, child.color.b, transparency);
            }


            yield return null;
		}
	}

}
