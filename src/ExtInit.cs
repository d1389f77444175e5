/*
 * A singleton that persists across scenes. It holds store and platform settings and routes UI
 * requests to UnityHelper, URLs and PlayerPrefs. Awake keeps the first instance and destroys later
 * ones, builds the store URL from storeID, and chooses the localization language and font from the
 * system language. Video rewards take two steps: a Click/Show method sets a pending flag and
 * starts a video ad, then the matching close method clears the flag and grants the reward. The
 * flags are exposed through the Get* properties. Counters stored in PlayerPrefs are sent to
 * leaderboards and achievements as strings.
 */
using SmartLocalization;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Apple.ReplayKit;
using UnityEngine.SocialPlatforms;

public class ExtInit : MonoBehaviour
{
    public int characterPrice;
    public string[] iapIDs;
    public string[] leaderboardIDs;
    public string adsID;
    public string storeID;
    public string hashtag;
    public TMP_FontAsset[] fonts;


    [HideInInspector]
    public TMP_FontAsset font;

    private static ILeaderboard m_Leaderboard;
    private string appURL;
    private Texture2D shareImg;

    /// <summary>
    /// Index 0 is used for French, German, Spanish, Portuguese and the English default. Index 1 is
    /// used for Chinese, Russian and Japanese. fonts therefore needs at least two entries.
    /// </summary>
    public static int fontIndex;
    public static ExtInit Instance;

    #region 广告
    /// <summary>
    /// 1 while a revive video is pending; set back to 0 in PlayVideoClose.
    /// </summary>
    private int resurgenceVideo; //是否需要使用视频广告免费复活
    /// <summary>
    /// 1 while a free-diamond video is pending; set back to 0 in playVideoAwardClose.
    /// </summary>
    private int PlayVideoAward;//是否是点击主动播放广告
    #endregion

    #region 关于deelink
    private string facebookLink = "https://facebook.example/studio/";
    private string twitterLink = "https://twitter.example/studio";
    private string moreGamesLink = "https://store.example/developer/studio";
    private string ALVARACommentGame = "https://play.example/apps/publish/?dev_acc=DEV_ACCOUNT_ID#RatingsPlace:p=com.example.game";

    #endregion

    #region 对外提供暂停的参数
    private bool m_gamepause;
    /// <summary>
    /// Wraps the public IsOpenHomePause field, so both names refer to the same state.
    /// </summary>
    public bool GetIsOpenHomePause { get { return IsOpenHomePause; } set { IsOpenHomePause = value; } } //当前是否打开了首页的暂停界面

    public int GetPlayVideoAward { get { return PlayVideoAward; } set { PlayVideoAward = value; } }
    public int GetResurgenceVideo { get { return resurgenceVideo; } set { resurgenceVideo = value; } }
    public bool GetGamePause { get { return m_gamepause; } set { m_gamepause = value; } }
    public bool IsOpenHomePause;

    #endregion

    void Awake()
    {
        
        // Execution continues after DestroyImmediate, so the URL, language and font setup below
        // also runs for a duplicate.
        if (Instance && Instance != this)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }

        // Built from the inspector's storeID, so storeID must be set on the scene object.
        appURL = "http://itunes.apple.com/app/id" + storeID;

        // Keeps the localization manager alive across scene loads, like this object.
        LanguageManager.SetDontDestroyOnLoad();

        Logger.LogError("当期的语言：" + Application.systemLanguage);

        // Generic Chinese maps to the simplified code. Any language not listed falls back to
        // English.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.French:
                fontIndex = 0;
                LanguageManager.Instance.ChangeLanguage("fr");
                break;
            case SystemLanguage.German:
                fontIndex = 0;
                LanguageManager.Instance.ChangeLanguage("de");
                break;
            case SystemLanguage.Spanish:
                fontIndex = 0;
                LanguageManager.Instance.ChangeLanguage("es");
                break;
            case SystemLanguage.Portuguese:
                fontIndex = 0;
                LanguageManager.Instance.ChangeLanguage("pt");
                break;
            case SystemLanguage.Chinese:
                fontIndex = 1;
                LanguageManager.Instance.ChangeLanguage("zh-CHS");
                break;
            case SystemLanguage.ChineseSimplified:
                fontIndex = 1;
                LanguageManager.Instance.ChangeLanguage("zh-CHS");
                break;
            case SystemLanguage.ChineseTraditional:
                fontIndex = 1;
                LanguageManager.Instance.ChangeLanguage("zh-CHT");
                break;
            case SystemLanguage.Russian:
                fontIndex = 1;
                LanguageManager.Instance.ChangeLanguage("ru");
                break;
            case SystemLanguage.Japanese:
                fontIndex = 1;
                LanguageManager.Instance.ChangeLanguage("ja");
                break;
            default:
                fontIndex = 0;
                LanguageManager.Instance.ChangeLanguage("en");
                break;
        }
        // fonts must contain an entry at fontIndex, otherwise this indexing throws.
        font = fonts[fontIndex];

        // The home pause state starts as open. It is cleared by the play action, by a revive video
        // closing and by either comment choice.
        IsOpenHomePause = true;

    }

    #region 点击失败界面的跳过复活，直接退出购买
    void OnErrorOK()
    {
        GameOverImmediately();
    }

    public void GameOverImmediately()
    {
        SceneLoader.current.GotoScene("GAMEOVER");
    }
    #endregion

    public void Rate()
    {
        Application.OpenURL(appURL);
    }

    public void MoreGames()
    {
        Application.OpenURL(moreGamesLink);
    }

    public void Facebook()
    {
        Application.OpenURL(facebookLink);
    }

    public void Twitter()
    {
        Application.OpenURL(twitterLink);
    }

    /// <summary>
    /// 点击免费领取
    /// </summary>
    public void ClickPlayVideoAward()
    {
        // The flag is raised before the ad starts so the pending reward type is known when the
        // video ends.
        PlayVideoAward = 1;
        UnityHelper.Unity_PlayVideoAD();
    }

    /// <summary>
    /// 观看完免费广告，就可以获得免费的钻石。
    /// </summary>
    public void playVideoAwardClose()
    {
        PlayVideoAward = 0;
        // Adds 5 diamonds, for example 12 becomes 17. It refreshes the diamond UI and stores
        // videoIsOpenTime as 1.
        PlayerPrefs.SetInt("diamonds", PlayerPrefs.GetInt("diamonds") + 5);
        Diamonds.current.UpdateUI();
        PlayerPrefs.SetInt("videoIsOpenTime", 1);
    }

    /// <summary>
    /// 播放视频失败
    /// </summary>
    public void PlayVideoFailAward()
    {
    }

    /// <summary>
    /// 点击视频复活
    /// </summary>
    public void ShowRewardedVideo()
    {
        // Marks a revive as pending before the video starts.
        GetResurgenceVideo = 1;
        UnityHelper.Unity_PlayVideoAD();
    }


    public void PlayVideoClose()
    {
        GetResurgenceVideo = 0;
        // Resets the health UI and plays the continue panel's EaseAnimator so play can resume.
        HealthUI.current.Init();
        Manager.current.continuePanel.GetComponent<EaseAnimator>().Play(0, true);
        ExtInit.Instance.GetIsOpenHomePause = false; //判断暂停键是否可以点击
    }


    public void ShowVideo()
    {
        print("showAd");
    }


    //设置点击评论反馈
    public void SetThanskComment()
    {
        // The thanks path records Comment as 1 through SetNoComment, then opens the rating page.
        SetNoComment(1);
        Logger.LogError("跳转评论引导界面");
        Application.OpenURL(ALVARACommentGame);
    }

    //设置点击评论反馈
    public void SetNoComment(int isCloseComment)
    {
        Logger.LogError("点击评论按钮了");
        // The scene request comes first, but the pref write and flag reset happen in the same
        // call.
        SceneLoader.current.GotoGameOverScene("GAMEOVER");
        PlayerPrefs.SetInt("Comment", isCloseComment);
        ExtInit.Instance.GetIsOpenHomePause = false;
        if (isCloseComment == 2)
        {
            // Only a plain No (value 2) starts TimeCD with 1.
            TimeCD.current.OpenTimeCD(1); //选择NO,楼层拉长时间
        }
    }

    public void ShowGC()
    {
        ShowLeaderboards();
    }

    #region 分享功能
    public void Share()
    {
        // The SHAREDEC translation must contain a '|'; the parts before and after it surround the
        // distance. A text of "Dove |m!" with a distance of 120 gives "Dove 120m!|" followed by
        // the HIGHDIVETITLE translation.
        string[] str = Translator.Translate("SHAREDEC").Split('|');
        string shareValue = str[0] + Distance.Value + str[1] + "|" + Translator.Translate("HIGHDIVETITLE");
        Debug.Log("分享的文字：" + shareValue);
        UnityHelper.Unity_ShareCircle(shareValue);
    }

    /// <summary>
    /// 分享回到
    /// </summary>
    public void ShareCallBack()
    {
        // Rewards only while the FaceBook pref is 0 and fewer than two rewards have been paid.
        // This allows at most two payouts of 5 diamonds, each of which also starts TimeCD with 1.
        if (PlayerPrefs.GetInt("FaceBook") == 0)
        {
            if (PlayerPrefs.GetInt("faceBookNumCoin") < 2)
            {
                PlayerPrefs.SetInt("faceBookNumCoin", PlayerPrefs.GetInt("faceBookNumCoin") + 1);
                PlayerPrefs.SetInt("diamonds", PlayerPrefs.GetInt("diamonds") + 5);
                Diamonds.current.UpdateUI();
                Logger.Log("跳转到faceBook");
                TimeCD.current.OpenTimeCD(1);
            }
        }

    }

    public void ShowLeaderboards()
    {
        Logger.LogError("开始展示排行榜了");
        // Asks UnityHelper to show each of the five boards in turn.
        UnityHelper.Unity_ShowLeaderboards(GlobalEnum.leaderboard_the_highest_dive);
        UnityHelper.Unity_ShowLeaderboards(GlobalEnum.leaderboard_most_failed_dive);
        UnityHelper.Unity_ShowLeaderboards(GlobalEnum.leaderboard_most_gems_collected);
        UnityHelper.Unity_ShowLeaderboards(GlobalEnum.leaderboard_most_dive_completed);
        UnityHelper.Unity_ShowLeaderboards(GlobalEnum.leaderboard_tatal_diving_distance);
    }

    public void SetLeaderboards()
    {
        Logger.LogError("开始储存排行版了");
        // PlayerPrefs.GetInt returns 0 for a missing key, so an unplayed profile reports 0 on
        // every board.
        string Achievement= PlayerPrefs.GetInt("Achievement").ToString();
        string gatherDiamonsd = PlayerPrefs.GetInt("gatherDiamonsd").ToString();
        string SumMeter = PlayerPrefs.GetInt("SumMeter").ToString();
        string HighMeter = PlayerPrefs.GetInt("HighMeter").ToString();
        string DiveNum = PlayerPrefs.GetInt("DiveDieNum").ToString();

        // HighMeter feeds the highest dive, DiveDieNum failed dives, gatherDiamonsd gems,
        // Achievement completed dives and SumMeter total distance.
        UnityHelper.Unity_ShowLeaderboardsScore(GlobalEnum.leaderboard_the_highest_dive, HighMeter);
        UnityHelper.Unity_ShowLeaderboardsScore(GlobalEnum.leaderboard_most_failed_dive, DiveNum);
        UnityHelper.Unity_ShowLeaderboardsScore(GlobalEnum.leaderboard_most_gems_collected, gatherDiamonsd);
        UnityHelper.Unity_ShowLeaderboardsScore(GlobalEnum.leaderboard_most_dive_completed, Achievement);
        UnityHelper.Unity_ShowLeaderboardsScore(GlobalEnum.leaderboard_tatal_diving_distance, SumMeter);
    }

    public void SetAchievement()
    {
        Logger.LogError("开始储存成就了");
        string Achievement = PlayerPrefs.GetInt("Achievement").ToString();
        // The same Achievement count is passed to all eight achievements.
        UnityHelper.Unity_IncrementAchievement(GlobalEnum.achievement_good_start, Achievement);
        UnityHelper.Unity_IncrementAchievement(GlobalEnum.achievement_dive_expert, Achievement);
        UnityHelper.Unity_IncrementAchievement(GlobalEnum.achievement_dive_star, Achievement);
        UnityHelper.Unity_IncrementAchievement(GlobalEnum.achievement_i_love_diving, Achievement);
        UnityHelper.Unity_IncrementAchievement(GlobalEnum.achievement_record_holder, Achievement);
        UnityHelper.Unity_IncrementAchievement(GlobalEnum.achievement_dive_god, Achievement);
        UnityHelper.Unity_IncrementAchievement(GlobalEnum.achievement_undefeatable, Achievement);
        UnityHelper.Unity_IncrementAchievement(GlobalEnum.achievement_top_play, Achievement);
    }

    #endregion


    #region 去除广告等功能
    public void RemoveAds()
    {
        // Setting noads to 1 is what ExtCall's remove-ads buttons wait for before greying out.
        PlayerPrefs.SetInt("noads", 1);
    }

    public void RestoreIAP()
    {
        // Any owned id sets noads. If none is owned, the pref is left unchanged.
        foreach (string id in iapIDs)
        {
            if (AppStore.Owns(id))
                RemoveAds();
        }
    }


    #endregion

    public void ShowCrossPromo()
    {
        UnityHelper.Unity_PromoteHT();
    }

    public void ReportScore(double score, string lb)
    {
    }

    public void StopRecording()
    {
        // Stops only when a recording is running.
        if (ReplayKit.isRecording)
            ReplayKit.StopRecording();
    }
}
