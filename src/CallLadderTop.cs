/*
 * When the caller animation starts playing, runs the ladder top's EaseAnimation in scaled time, so
 * it pauses with timeScale.
 */
using UnityEngine;

public class CallLadderTop : MonoBehaviour
{

    public EaseAnimation caller;

   

    private void Awake()
    {
        caller.OnPlay.AddListener(()=> {

            BringLadderTop();
        });
    }

    private void BringLadderTop() {

        Manager.ladderTop.GetComponent<EaseAnimation>().Execute(false);
    }
}
