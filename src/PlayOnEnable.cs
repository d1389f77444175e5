using UnityEngine;
using DG.Tweening;

public class PlayOnEnable : MonoBehaviour
{
    private void OnEnable()
    {
        // Replays the tween every time the object is enabled, not just the first time: a restart
        // rewinds a completed tween, where play would leave it at its end.
        GetComponent<DOTweenAnimation>().DORestart();
    }
}
