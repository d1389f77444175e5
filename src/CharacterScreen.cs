/*
 * Singleton for the character screen that plays its enter and exit animators and drives the shared
 * FadingGroup: Start resets timeScale to 1, eases in and, after 0.1 s, fades the group to 1.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CharacterScreen : MonoBehaviour
{

    public EaseAnimator easeIn, easeOut;

    public static CharacterScreen current;

    private void Awake()
    {
        current = this;
    }


    IEnumerator Start()
    {
        Time.timeScale = 1;
        EaseIn();
        yield return new WaitForSeconds(0.1f);
        FadingGroup.current.Fade(1, .6f);
    }

    public void EaseIn()
    {
        easeIn.Play();
    }

    public void EaseOut(bool fadeSky = true)
    {
        easeOut.Play();
        if (fadeSky)
        {
            FadingGroup.current.Fade(0, .8f, false);
        }
    }
}
