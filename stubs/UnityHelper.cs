// Stand-in for the ad and game-service SDK bridge (not its code): it prints and keeps what the game
// asks for, and answers as the SDK does: a requested video is prepared, a played video finishes,
// calls ExtInit back and the next video is prepared, a share completes and calls ExtInit back.
using System;
using System.Collections.Generic;

public static class UnityHelper
{
    public static Dictionary<string, string> scores = new Dictionary<string, string>();
    public static Dictionary<string, string> achievements = new Dictionary<string, string>();
    public static List<string> shares = new List<string>();

    public static void Unity_BannerAD() => Console.WriteLine("Ads: banner shown");

    public static void Unity_PromoteHT() => Console.WriteLine("Ads: cross promotion shown");

    public static void Unity_GetVideoAD()
    {
        Console.WriteLine("Ads: video requested");
        if (PlayVideoBannerShow.current) PlayVideoBannerShow.current.GetIsVideoPrepared = true;
    }

    public static void Unity_PlayVideoAD()
    {
        var ads = PlayVideoBannerShow.current;
        if (!ads || !ads.GetIsVideoPrepared)
        {
            Console.WriteLine("Ads: no video ready");
            return;
        }
        ads.GetIsVideoPrepared = false;
        ads.GetIsShowVideoBtn = true;
        Console.WriteLine("Ads: video played to the end");
        if (ExtInit.Instance.GetResurgenceVideo == 1) ExtInit.Instance.PlayVideoClose();
        else if (ExtInit.Instance.GetPlayVideoAward == 1) ExtInit.Instance.playVideoAwardClose();
        Unity_GetVideoAD();
    }

    public static void Unity_ShareCircle(string text)
    {
        shares.Add(text);
        Console.WriteLine("Share: " + text);
        ExtInit.Instance.ShareCallBack();
    }

    public static void Unity_ShowLeaderboards(string id) =>
        Console.WriteLine("Leaderboard shown: " + id + " " + (scores.TryGetValue(id, out var score) ? score : "-"));

    public static void Unity_ShowLeaderboardsScore(string id, string score)
    {
        scores[id] = score;
        Console.WriteLine("Score posted: " + id + " " + score);
    }

    public static void Unity_IncrementAchievement(string id, string steps)
    {
        achievements[id] = steps;
        Console.WriteLine("Achievement posted: " + id + " " + steps);
    }

    public static void Unity_ShowAchievement()
    {
        foreach (var a in achievements) Console.WriteLine("Achievement shown: " + a.Key + " " + a.Value);
    }
}
