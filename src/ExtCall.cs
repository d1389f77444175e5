/*
 * A button component that turns its inspector-chosen Action into a call on the ExtInit singleton,
 * UnityHelper or the game managers when Execute is invoked. For a RemoveAds button, Start greys
 * the button out once the noads pref is nonzero, polling every frame until a purchase sets it.
 * AutoExecute runs Execute only after that wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExtCall : MonoBehaviour
{

    #region enum

    public enum Action
    { Rate, ShowRewardedAd, ShowLeaderboard, Share, RemoveAds, RestoreIAP, CrossPromo, MoreGames, Facebook, Twitter, ReplayKit, VideoAward, ThanksComment, NoComment, CruelRefusedToComment, Achievement, Leaderboard, GamePause, isShowVideoPanel, play, characters, Home }
    #endregion enum

    #region 成员变量
    /// <summary>
    /// Static, so it is shared by all ExtCall instances for the app's lifetime. The cross-promo is
    /// therefore shown at most once per run.
    /// </summary>
    private static bool CrossPromoDone;
    public Action action;
    public bool AutoExecute;
    #endregion

    #region Unity内部方法
    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine, which lets this Start wait across frames.
    /// </summary>
    IEnumerator Start()
    {
        if (action == Action.RemoveAds)
        { //如果去除广告已经付款了，按钮就是不可按的状态
            if (PlayerPrefs.GetInt("noads") != 0)
            {
                GetComponent<Button>().interactable = false;
                GetComponent<Image>().CrossFadeAlpha(0.2f, 0.1f, true);
                // yield break ends Start here, so AutoExecute never runs for a remove-ads button
                // whose purchase is already recorded.
                yield break;
            }

            //如果没有去除广告，需要等待去除广告购买的结果
            while (PlayerPrefs.GetInt("noads") == 0)
            {
                // Checks once per frame with no timeout. AutoExecute on this button waits until
                // the purchase lands.
                yield return null;
            }

            GetComponent<Button>().interactable = false;
            GetComponent<Image>().CrossFadeAlpha(0.2f, 0.1f, true);
        }

        // For every other action, this runs in the first frame.
        if (AutoExecute)
            Execute();
    }
    #endregion

    /// <summary>
    /// 执行对应的动作
    /// </summary>
    public void Execute()
    {
        switch (action)
        {

            case Action.ShowRewardedAd: //显示奖励广告
                ExtInit.Instance.ShowRewardedVideo();
                break;

            case Action.ShowLeaderboard: //显示GC界面
                ExtInit.Instance.ShowGC();
                break;

            case Action.Share: //分享
                ExtInit.Instance.Share();
                break;

            case Action.RemoveAds: //去除广告
                ExtInit.Instance.RemoveAds();
                break;

            case Action.RestoreIAP: //恢复 iap
                ExtInit.Instance.RestoreIAP();
                break;

            case Action.Rate://评级
                ExtInit.Instance.Rate();
                break;

            case Action.MoreGames://更多游戏
                ExtInit.Instance.MoreGames();
                break;

            case Action.Facebook://facebook 网页
                ExtInit.Instance.Facebook();
                break;

            case Action.Twitter://twitter网页
                ExtInit.Instance.Twitter();
                break;

            case Action.ReplayKit://回放
                Manager.mustRecord = true;
                break;

            case Action.CrossPromo: //交叉推广
                // Skipped when ads have been removed.
                if (PlayerPrefs.GetInt("noads") == 0 && !CrossPromoDone)
                {
                    CrossPromoDone = true;
                    ExtInit.Instance.ShowCrossPromo();
                }
                break;


            case Action.VideoAward:
                ExtInit.Instance.ClickPlayVideoAward();
                break;

            case Action.ThanksComment:
                ExtInit.Instance.SetThanskComment();
                break;

            case Action.NoComment:
                // Value 2 marks a plain No, which also starts the TimeCD timer in SetNoComment.
                // Value 1 is used by the other refusal and by the thanks path.
                ExtInit.Instance.SetNoComment(2);
                break;

            case Action.CruelRefusedToComment:
                ExtInit.Instance.SetNoComment(1);
                break;
            case Action.Achievement:
                Logger.LogError("开始展示成就了");
                UnityHelper.Unity_ShowAchievement();
                break;
            case Action.Leaderboard:
                Logger.LogError("准备开始展示排行榜了");
                ExtInit.Instance.ShowLeaderboards();
                break;
            case Action.GamePause:
                // Sets ExtInit's pause flag, hides the pause button, shows the pause text object
                // and attaches a GamePause component to it.
                ExtInit.Instance.GetGamePause = true;
                Manager.current.GamePause.SetActive(false);
                Manager.current.GamepauseText.SetActive(true);
                Manager.current.GamepauseText.AddComponent<GamePause>();
                break;
            case Action.isShowVideoPanel:
                // Stores isShowVideo as 0 and clears the home pause flag.
                PlayerPrefs.SetInt("isShowVideo", 0);
                ExtInit.Instance.GetIsOpenHomePause = false;
                break;
            case Action.play://关闭首页的暂停功能
                UnityHelper.Unity_GetVideoAD();
                GameUI.current.SetIsShowBtn(false);
                ExtInit.Instance.GetIsOpenHomePause = false;
                break;
            case Action.characters:
                GameUI.current.SetIsShowBtn(false);
                break;
            case Action.Home:
                // Home performs no action here.
                break;
        }
    }
}
