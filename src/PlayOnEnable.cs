using UnityEngine;
using DG.Tweening;

public class PlayOnEnable : MonoBehaviour
{
    private void OnEnable()
    {
        // Replays the tween every time the object is enabled, not just the first time.
        GetComponent<DOTweenAnimation>().DOPlay();
    }
}
