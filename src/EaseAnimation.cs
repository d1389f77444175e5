/*
 * Configurable DOTween animation for one property of its object: position, anchored position,
 * rotation, scale, RectTransform scale or alpha. Awake resolves the end value through
 * InitiateTween. Execute can be triggered by call, by Start or by each enable; it waits
 * effectiveDelay, raises OnPlay, replaces any earlier tween and starts a new one toward target.
 * OnComplete is raised when that tween finishes. EaseAnimator sets effectiveDelay on its entries
 * to chain them, and each run resets it to delay.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class EaseAnimation : MonoBehaviour
{
    Tween myTween;

    public enum AnimType
    {
        Rotation,
        Position,
        Scale,
        Anchor,
        /// <summary>
        /// fade animates alpha taken from vector.x, on a CanvasGroup if present, otherwise on a
        /// SpriteRenderer.
        /// </summary>
        fade,
        UIscale,
    }
    public enum AnimDirection
    {
        To,
        From,
    }

    public AnimType animType;
    public Ease easeType;
    public PlayTrigger play;
    public enum PlayTrigger
    {
        /// <summary>
        /// OnCall never starts by itself; OnEnable replays on every enable, OnStart only once.
        /// </summary>
        OnCall,
        OnStart,
        OnEnable,
    }
    public float delay, duration;
    /// <summary>
    /// Delay for the next run only; EaseAnimator overwrites it with a cumulative delay and
    /// EnumExecute restores it to delay afterward.
    /// </summary>
    [HideInInspector] public float effectiveDelay;
    public AnimDirection direction;
    public Vector3 vector;
    public LoopingType loopType;
    public int loopTimes;
    public enum LoopingType {
        None,Yoyo,Restart
    }

    /// <summary>
    /// When set, vector is added to the current value instead of used as-is; fade ignores it.
    /// </summary>
    public bool relative;


    protected Vector3 start, target;


    /// <summary>
    /// True for looping tweens, so only they are removed by DOTween after completing.
    /// </summary>
    private bool autoKill;

    public UnityEngine.Events.UnityEvent OnPlay, OnComplete;


    private void Awake()
    {
        autoKill = loopType != LoopingType.None;
        effectiveDelay = delay;
        // Runs before OnEnable and Start, so a From animation snaps to its start pose and target
        // is known before any trigger executes.
        InitiateTween();
    }

    protected void OnEnable()
    {
        if(play == PlayTrigger.OnEnable)
        {
            Execute();
        }
    }

    void Start()
    {
        if(play == PlayTrigger.OnStart)
        {
            Execute();
        }
    }

    public void Execute(bool ignoreTimescale = true)
    {
        StartCoroutine(EnumExecute(ignoreTimescale));
    }

    /// <summary>
    /// When ignoreTimescale is true, the wait uses real time and the tween updates unscaled, so both
    /// run while timeScale is 0.
    /// </summary>
    IEnumerator EnumExecute(bool ignoreTimescale)
    {
        if (ignoreTimescale)
            yield return new WaitForSecondsRealtime(effectiveDelay);
        else
            yield return new WaitForSeconds(effectiveDelay);

        // OnPlay fires after the delay, right before the tween starts; CallLadderTop hooks it to
        // chain another animation.
        if (OnPlay != null)
            OnPlay.Invoke();

        // A non-looping tween is kept after it completes; the new run replaces it.
        if (myTween != null)
            myTween.Kill();

        // Each case tweens toward the target InitiateTween computed; calling InitiateTween again
        // first re-reads the current pose.
        switch (animType)
        {
            case AnimType.Position:
                myTween = transform.DOLocalMove(target, duration).SetEase(easeType).OnComplete(OnTweenComplete).SetAutoKill(autoKill).SetUpdate(ignoreTimescale);
                break;

            case AnimType.Anchor:
                myTween = GetComponent<RectTransform>().DOAnchorPos(target, duration).SetEase(easeType).OnComplete(OnTweenComplete).SetAutoKill(autoKill).SetUpdate(ignoreTimescale);
                break;

            case AnimType.Rotation:
                myTween = transform.DOLocalRotate(target, duration).SetEase(easeType).OnComplete(OnTweenComplete).SetAutoKill(autoKill).SetUpdate(ignoreTimescale);
                break;

            case AnimType.Scale:
                myTween = transform.DOScale(target, duration).SetEase(easeType).OnComplete(OnTweenComplete).SetAutoKill(autoKill).SetUpdate(ignoreTimescale);
                break;
            case AnimType.UIscale:
                myTween = GetComponent<RectTransform>().DOScale(target, duration).SetEase(easeType).OnComplete(OnTweenComplete).SetAutoKill(autoKill).SetUpdate(ignoreTimescale);
                break;

            case AnimType.fade:
                // The alpha end value is target.x; a CanvasGroup wins over a SpriteRenderer when
                // both exist.
                if (GetComponent<CanvasGroup>() != null)
                    myTween = GetComponent<CanvasGroup>().DOFade(target.x, duration).SetEase(easeType).OnComplete(OnTweenComplete).SetAutoKill(autoKill).SetUpdate(ignoreTimescale);
                else
                    myTween = GetComponent<SpriteRenderer>().DOFade(target.x, duration).SetEase(easeType).OnComplete(OnTweenComplete).SetAutoKill(autoKill).SetUpdate(ignoreTimescale);
                break;

            default:
                break;

        }

        // Loops are applied after creation; Yoyo plays back and forth, Restart jumps back to the
        // start each loop.
        if(loopType != LoopingType.None)
        {
            myTween.SetLoops(loopTimes, loopType == LoopingType.Restart ? LoopType.Restart : LoopType.Yoyo);
        }

        // Restoring delay means a cumulative delay set by EaseAnimator applies to one run only.
        effectiveDelay = delay;
    }


    void OnTweenComplete()
    {
        if (OnComplete != null)
            OnComplete.Invoke();
    }


    public void InitiateTween()
    {
        // From: the current value becomes the end and the object jumps to vector now. Example:
        // localPosition (0,0,0) with vector (0,5,0) and relative set jumps to (0,5,0) and tweens
        // back to (0,0,0).
        if (direction == AnimDirection.From)
        {
            switch (animType)
            {
                case AnimType.Position:
                    target = transform.localPosition;
                    transform.localPosition = relative ? transform.localPosition + vector : vector;
                    break;

                case AnimType.Anchor:
                    target = GetComponent<RectTransform>().anchoredPosition3D;
                    GetComponent<RectTransform>().anchoredPosition3D = relative ? GetComponent<RectTransform>().anchoredPosition3D + vector : vector;
                    break;

                case AnimType.Rotation:
                    target = transform.localEulerAngles;
                    transform.localEulerAngles = relative ? transform.localEulerAngles + vector : vector;
                    break;

                case AnimType.Scale:
                    target = transform.localScale;
                    transform.localScale = relative ? transform.localScale + vector : vector;
                    break;

                case AnimType.UIscale:
                    target = GetComponent<RectTransform>().localScale;
                    GetComponent<RectTransform>().localScale = relative ? GetComponent<RectTransform>().localScale + vector : vector;
                    break;

                case AnimType.fade:
                    if (GetComponent<CanvasGroup>() != null)
                    {
                        target = new Vector3(GetComponent<CanvasGroup>().alpha, 0, 0);
                        GetComponent<CanvasGroup>().alpha = vector.x;
                    }
                    else
                    {
                        SpriteRenderer sp = GetComponent<SpriteRenderer>();
                        target = new Vector3(sp.color.a, 0, 0);
                        sp.color = new Color(sp.color.r, sp.color.g, sp.color.b, vector.x);
                    }
                    break;

                default:
                    break;

            }
        }
        else
        {
            // To: nothing moves now; target is vector, or the current value plus vector when
            // relative, read at this call rather than when the tween starts.
            switch (animType)
            {
                case AnimType.Position:
                    target = relative ? transform.localPosition + vector : vector;
                    break;

                case AnimType.Anchor:
                    target = relative ? GetComponent<RectTransform>().anchoredPosition3D + vector : vector;
                    break;

                case AnimType.Rotation:
                    target = relative ? transform.localEulerAngles + vector : vector;
                    break;

                case AnimType.Scale:
                    target = relative ? transform.localScale + vector : vector;
                    break;

                case AnimType.UIscale:
                    target = relative ? GetComponent<RectTransform>().localScale + vector : vector;
                    break;

                case AnimType.fade:
                    // fade uses vector as given, so relative has no effect and vector.x is the end
                    // alpha.
                    target = vector;
                    break;

                default:
                    break;

            }
        }
    }
}
