/*
 * Runs a 3-2-1 resume countdown after a pause. When ExtInit reports the game paused, Start takes
 * Helper's digit sprites and starts a coroutine. The coroutine swaps the Manager's countdown Image
 * through sprites 3, 2 and 1 over 2.26 s of real time. It then restores time scale, clears the
 * pause flag, swaps the countdown object for the pause button and destroys this component.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GamePause : MonoBehaviour
{
    private bool m_gamepause;
    private Sprite[] m_spriteNumbers;

    void Start()
    {
        if (ExtInit.Instance.GetGamePause)
        {
            // Indices 1 to 3 are read, so Helper must already have loaded its Digits sprites.
            m_spriteNumbers = Helper.spriteNumbers;
            StartCoroutine(CountDownText());
        }
    }

    void Update()
    {

    }
    /// <summary>
    /// realtimeSinceStartup keeps advancing whatever Time.timeScale is, and yield return null still
    /// resumes every frame, so the countdown runs while the game is frozen.
    /// </summary>
    private IEnumerator CountDownText()
    {
        float _currentTime = Time.realtimeSinceStartup;
        float _t = 0;
        float _duration = 2.26f;

        // Thirds of 2.26 s: sprite 3 shows at once, sprite 2 after about 0.753 s and sprite 1
        // after about 1.507 s.
        float _firstPoint = _duration / 3;
        float _secondPoint = _duration / 3 * 2;

        bool _printed_2 = false;
        bool _printed_1 = false;

        Manager.current.texts.GetComponent<Image>().sprite = m_spriteNumbers[3]; //Image number 3
        while (_t < _duration)
        {
            _t = Time.realtimeSinceStartup - _currentTime;
            // Because of the else-if, at most one sprite switch happens per frame. If one frame
            // already passes t = 1.6, that frame shows 2 and the next frame shows 1.
            if (_t > _firstPoint && !_printed_2)
            {
                _printed_2 = true;
                Manager.current.texts.GetComponent<Image>().sprite = m_spriteNumbers[2]; //Image number 2
            }
            else if (_t > _secondPoint && !_printed_1)
            {
                _printed_1 = true;
                Manager.current.texts.GetComponent<Image>().sprite = m_spriteNumbers[1]; //Image number 1
            }
            yield return null;
        }
        // Resuming comes only after the countdown finishes; the pause button comes back, and this
        // component removes itself so the countdown cannot run again.
        Time.timeScale = 1;
        ExtInit.Instance.GetGamePause = false;
        Manager.current.GamepauseText.SetActive(false);
        Manager.current.GamePause.SetActive(true);
        Destroy(Manager.current.GamepauseText
            .GetComponent<GamePause>());
    }
}
