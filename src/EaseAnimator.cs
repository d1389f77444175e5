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

    public void PlayAll()
    {
        Play();
    }

    /// <summary>
    /// With i = -1, every active entry runs with cumulative delays: delays 0.2, 0.3 and 0.1 start
    /// at 0.2, 0.5 and 0.6 s. A single index uses that entry's own delay.
    /// </summary>
    public void Play(int i = -1, bool ignoreTimescale = true)
    {
        if (i == -1)
        {
            float delay = 0;

            foreach (var anim in animations)
            {
                if (anim != null)
                {
                    // Inactive entries are skipped and add nothing to the delay.
                    if (anim.gameObject.activeSelf)
                    {
                        delay += anim.delay;
                        anim.effectiveDelay = delay;
                        anim.Execute(ignoreTimescale);
                    }
                }
            }

            StartCoroutine(OnCompleteListener());
        }
        else
        {
            if (animations[i] != null)
            {
                if (animations[i].gameObject.activeSelf)
                    animations[i].Execute(ignoreTimescale);
            }
        }
    }

    IEnumerator OnCompleteListener()
    {
        // Completion is estimated from the last entry's duration and delay plus 0.5 s, in scaled
        // time. An empty array makes this index out of range.
        yield return new WaitForSeconds(animations[animations.Length - 1].duration + animations[animations.Length - 1].effectiveDelay + 0.5f);
                
        if (onComplete != null)
            onComplete.Invoke();
    }
}
