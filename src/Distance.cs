/*
 * Distance marker text that records a distance value and reacts to static Player events: the first
 * idle shows the marker, later idles dim it once it is behind the current Value, and game over
 * fades it out.
 */
using DG.Tweening;
using UnityEngine;

public class Distance : MonoBehaviour
{

    /// <summary>
    /// Shared current distance; each non-fake marker copies it once in Start, and Fade compares
    /// against it.
    /// </summary>
    public static int Value;
    static int toShow;

    [HideInInspector]
    public int myTextIndex;
    [HideInInspector]
    public int myValue;
    public TMPro.TextMeshPro[] dist;
    [HideInInspector]
    public bool shown;
    [HideInInspector]
    public bool faded;

    [HideInInspector]
    public bool fake;

    // Use this for initialization
    void Start()
    {
        if (!fake)
        {
            myValue = Value;
        }

        myTextIndex = 0;
        dist[myTextIndex].text = myValue + "<size=3.2>M";
    }

    private void OnEnable()
    {
        Player.OnIdle += OnIdle;
        Player.OnGameOver += OnGameOver;
    }

    /// <summary>
    /// Unsubscribing keeps the static events from calling into disabled or destroyed markers.
    /// </summary>
    private void OnDisable()
    {
        Player.OnIdle -= OnIdle;
        Player.OnGameOver -= OnGameOver;
    }

    void OnIdle()
    {
        Debug.Log(transform.position + " SHOW");

        if (!shown)
        {
            Show();
        }
        else
        {
            Fade();
        }
    }

    void OnGameOver()
    {
        dist[0].DOFade(0, 0.3f);
        dist[0].transform.parent.GetComponent<TMPro.TextMeshPro>().DOFade(0, 0.3f);
    }

    public void Show()
    {
        dist[myTextIndex].transform.parent.gameObject.SetActive(true);
        toShow = toShow == 0 ? 1 : 0;
        shown = true;
    }

    public void Fade()
    {
        // Dims to half alpha only once, and only when the recorded value is less than Value.
        if (!faded && myValue < Value)
        {
            dist[myTextIndex].DOFade(0.5f, 0.3f);
            dist[myTextIndex].transform.parent.GetComponent<TMPro.TextMeshPro>().DOFade(0.5f, 0.3f);
            faded = true;
        }
    }

}
