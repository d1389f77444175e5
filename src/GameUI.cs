/*
 * Keeps the rewarded-video button in step with ad availability. While PlayVideoBannerShow reports
 * no video prepared, Update asks UnityHelper for one every 2 real seconds. SetIsShowBtn toggles
 * the achievement, leaderboard, video button and its background together. On show, SetVideoLoad
 * picks either the button or its background depending on whether a video is ready.
 */
using UnityEngine;

public class GameUI : MonoBehaviour {
    public static GameUI current;
    public GameObject videoGameObj;
    public GameObject Achievement;
    public GameObject Leaderboard;
    public GameObject VideoBackGround;
    /// <summary>
    /// Real seconds gathered since the last video request; reset to 0 on each request.
    /// </summary>
    private float time;
    private bool isVideoShow;
    private void Awake()
    {
        current = this;
    }

    private void Start()
    {
        SetIsShowBtn(true);
    }

    void Update()
    {
        if (!PlayVideoBannerShow.current.GetIsVideoPrepared)
        {
            // Real time, so the interval is 2 seconds at any frame rate.
            time += Time.unscaledDeltaTime;
            // At 60 fps about 121 frames pass before the sum exceeds 2. The count then restarts
            // from 0 and drops the remainder.
            if (time>2)
            {
                Logger.LogError("当前没有视屏看 请求视屏");
                time = 0;
                UnityHelper.Unity_GetVideoAD();
            }
        }
        // The flag is cleared before refreshing, so each request re-shows the buttons once. With
        // no video ready, SetVideoLoad then shows the background instead of the video button.
        if (PlayVideoBannerShow.current.GetIsShowVideoBtn && !PlayVideoBannerShow.current.GetIsVideoPrepared)
        {
            PlayVideoBannerShow.current.GetIsShowVideoBtn = false;
            SetIsShowBtn(true);
        }

    }
    //设置是否视屏按钮显示
    public void SetIsShowBtn(bool isShow)
    {
        Debug.Log("m_videoGameObj:" + videoGameObj + "m_Achievement :" + Achievement + ",m_Leaderboard :" + Leaderboard + " , m_VideoBackGround :"+ VideoBackGround);
        // All four objects must be assigned; if any is missing, the call changes nothing.
        if (videoGameObj != null && Achievement != null &&Leaderboard != null && VideoBackGround != null)
        {
            Achievement.SetActive(isShow);
            Leaderboard.SetActive(isShow);
            videoGameObj.SetActive(isShow);
            VideoBackGround.SetActive(isShow);
            // Only showing re-checks video readiness; hiding leaves all four objects off.
            if (isShow)
            {
                SetVideoLoad();
            }

        }
    }

    public void SetVideoLoad()
    {
        if (PlayVideoBannerShow.current.GetIsVideoPrepared)
        {
            videoGameObj.SetActive(true);
            VideoBackGround.SetActive(false);
        }else
        {
            Debug.Log("进入到当前是否显示按钮了");
            videoGameObj.SetActive(false);
            VideoBackGround.SetActive(true);
        }
    }
}
