/*
 * Runs a list of EaseAnimation entries, either all in sequence with stacked delays or one by
 * index, and raises onComplete after an estimated end of a full run.
 */
using UnityEngine;
using System.Collections;


public class EaseAnimator : MonoBehaviour {

    public delegate void Tracker();

    public PlayTrigger play;
    public enum PlayTrigger
    {
        OnCall,
        OnStart,
        OnEnable,
    }
    public EaseAnimation[] animations;

    public UnityEngine.Events.UnityEvent onComplete;


    private void OnEnable()
    {
        if (play == PlayTrigger.OnEnable)
        {
            Play();
        }
    }

    private void Start()
    {
        if (play == PlayTrigger.OnStart)
        {
            Play();
        }
    }

    /// <summary>
    /// Parameterless wrapper so all entries can be run without arguments.
    /// </summary>
    public void PlayAll()
    {
        Play();
    }

    public void Play(int i = -1, bool ignoreTimescale = true)
    {
        // Delays accumulate: delays 0.2, 0.3 and 0.1 start at 0.2, 0.5 and 0.6 s; null or inactive
        // entries are skipped and add nothing.
        if (i == -1)
        {
            float delay = 0;

            foreach (var anim in animations)
            {
                if (anim != null)
                {
                    if (anim.gameObject.activeSelf)
                    {
                        delay += anim.delay;
                        anim.effectiveDelay = delay;
                        anim.Execute(ignoreTimescale);
                    }
                }
            }

            // Started after the loop, so the listener reads the last entry's cumulative
            // effectiveDelay before its run resets it.
            StartCoroutine(OnCompleteListener());
        }
        else
        {
            // A single entry keeps its own effectiveDelay and raises no onComplete; an index
            // outside the array throws.
            if (animations[i] != null)
            {
                if (animations[i].gameObject.activeSelf)
                    animations[i].Execute(ignoreTimescale);
            }
        }
    }

    IEnumerator OnCompleteListener()
    {
        // Completion is estimated from the last set entry's duration and delay plus 0.5 s, in scaled
        // time; with no entry set, 0.5 s.
        EaseAnimation last = System.Array.FindLast(animations, anim => anim != null);
        yield return new WaitForSeconds((last != null ? last.duration + last.effectiveDelay : 0) + 0.5f);
                
        if (onComplete != null)
            onComplete.Invoke();
    }
}
