using System.Linq;
using UnityEngine;
using UnityEngine.Apple.ReplayKit;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each thing a player does, driven as a player drives the start program.</summary>
public class JobTests
{
    [Fact]
    public void HomeScreenStartsMusicPostsStatsAndAsksForAds()
    {
        // The saved HighMeter and Achievement values must reach the leaderboard and achievement
        // posts on the home screen, as the strings "40" and "3".
        using var run = new Run(SystemLanguage.English, ("HighMeter", 40), ("Achievement", 3));
        Assert.Equal("HOME", run.Scene);
        Assert.Equal("loop", run.Get<AudioSource>("ExtInit").clip.name);
        Assert.True(run.Get<AudioSource>("ExtInit").isPlaying);
        Assert.Equal(0, run.Find("Title").transform.localPosition.y, 2);
        Assert.Equal(1, run.Get<SpriteRenderer>("Sun").color.a, 2);
        Assert.Equal("40", UnityHelper.scores["leaderboard_the_highest_dive"]);
        Assert.Equal("3", UnityHelper.achievements["achievement_top_play"]);
        Assert.Contains("Ads: banner shown", run.Output);
        Assert.Contains("Ads: video requested", run.Output);
        Assert.True(run.Find("VideoAward").activeSelf);
        Assert.False(run.Find("VideoBackGround").activeSelf);
        run.Play();
        Assert.True(run.Find("ExtInit"));
    }

    [Fact]
    public void LanguagePicksLabelsAndFont()
    {
        using (var run = new Run(SystemLanguage.French))
        {
            Assert.Equal("Son activé", run.Text("AudioLabel"));
            Assert.Equal("LatinFont", run.Get<TMPro.TMP_Text>("AudioLabel").font.name);
        }
        using (var run = new Run(SystemLanguage.Russian))
        {
            Assert.Equal("Звук вкл", run.Text("AudioLabel"));
            Assert.Equal("WideFont", run.Get<TMPro.TMP_Text>("AudioLabel").font.name);
        }
    }

    [Fact]
    public void AudioButtonSwitchesVolumeAndLabel()
    {
        // Each click toggles volume, label and the saved "audio" pref together. The first click
        // turns sound off and stores 0; the second turns it back on and stores 1.
        using var run = new Run();
        run.Act("click Audio");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("Sound off", run.Text("AudioLabel"));
        Assert.Equal(0, PlayerPrefs.GetInt("audio", 1));
        run.Act("click Audio");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("Sound on", run.Text("AudioLabel"));
        Assert.Equal(1, PlayerPrefs.GetInt("audio"));
    }

    [Fact]
    public void DiveRunGrowsTheLadderAndFillsBirds()
    {
        // A saved progress of 2 yields two FakeLadder clones with the labels below, and a start
        // height of 3 plus two ladder heights.
        using var run = new Run(SystemLanguage.English, ("progress", 2));
        run.Play(invincible: true);
        Assert.Equal(1, run.Get<CanvasGroup>("HUD").alpha, 2);
        Assert.Equal(new[] { "16<size=3.2>M", "33<size=3.2>M" }, Engine.Objects.Where(g => g.name == "FakeLadder(Clone)").Select(g => g.GetComponent<Distance>().dist[0].text));
        float start = Player.startingHeight;
        Assert.Equal(3 + 2 * Ladder.height, start, 2);
        float birdsBefore = Engine.Objects.Count(g => g.GetComponent<Enemy>());
        run.Act("tap 0.2", "wait 0.4");
        Assert.True(Player.GameReady);
        Assert.True(Player.current.transform.position.x < 0);
        Assert.True(run.Find("Main Camera").transform.position.y < start - 2);
        float faintest = 1;
        // This loop steps 180 frames by hand and keeps the lowest sun alpha seen, since the fade
        // happens partway through the dive and a single end check would miss it.
        for (int i = 0; i < 180; i++, Engine.Frame())
            faintest = System.Math.Min(faintest, run.Get<SpriteRenderer>("Sun").color.a);
        Assert.True(faintest < 0.5f);
        Assert.False(Player.GameReady);
        // A finished dive raises the next start by exactly one ladder height. It also records 50 m
        // as the new HighMeter and an Achievement count of 1.
        Assert.Equal(start + Ladder.height, Player.startingHeight, 2);
        Assert.Equal("50<size=3.2>M", run.Find("Ladder(Clone)").GetComponent<Distance>().dist[0].text);
        Assert.True(run.Find("Marker").activeSelf);
        Assert.True(Engine.Objects.Count(g => g.GetComponent<Enemy>()) > birdsBefore);
        // The camera settles 2 units below the new start height.
        Assert.Equal(start + Ladder.height - 2, run.Find("Main Camera").transform.position.y, 2);
        Assert.Equal(1, PlayerPrefs.GetInt("Achievement"));
        Assert.Equal(50, PlayerPrefs.GetInt("HighMeter"));
    }

    [Fact]
    public void DiamondCountsAndPowerUpShields()
    {
        using var run = new Run();
        run.Play();
        run.Act("tap");
        // The diamond is placed at the diver's own position, so it is picked up within the next
        // 0.1 s wait. This avoids steering the diver onto it.
        Manager.current.PlaceDiamond(Player.current.transform.position);
        run.Act("wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("diamonds"));
        Assert.Equal(1, PlayerPrefs.GetInt("gatherDiamonsd"));
        Assert.Equal("1", run.Text("Diamonds"));
        Manager.current.PlacePowerUp(Player.current.transform.position);
        run.Act("wait 0.1");
        run.BirdAtDiver();
        run.Act("wait 0.1");
        // The power-up taken just before absorbs the bird hit, so health stays at 2. More than 4
        // seconds of shield are still left afterwards.
        Assert.Equal(2, Player.health);
        Assert.True(PowerUp.remainningDuration > 4);
    }

    [Fact]
    public void HitsDimHeartsShakeAndLastOneOffersContinue()
    {
        using var run = new Run();
        run.Play();
        run.Act("tap");
        run.BirdAtDiver();
        run.Act("wait 0.1");
        Assert.Equal(1, Player.health);
        // A lost heart is dimmed to alpha 0.2 rather than hidden. A camera x away from 0 shows the
        // hit shake.
        Assert.Equal(0.2f, run.Get<Image>("Heart2").color.a);
        Assert.NotEqual(0, run.Find("Main Camera").transform.position.x);
        run.BirdAtDiver();
        run.Act("wait 0.1");
        Assert.Equal(0, Player.health);
        Assert.True(run.Find("ContinuePanel").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("DiveDieNum"));
    }

    [Fact]
    public void ReviveByVideoGoesOnOncePerGame()
    {
        using var run = new Run();
        run.Play();
        run.DiveToDeath();
        run.Act("click Revive", "wait 1.5");
        Assert.Contains("Ads: video played to the end", run.Output);
        Assert.Equal(2, Player.health);
        Assert.Equal(1, run.Get<Image>("Heart2").color.a);
        Assert.Equal(1, run.Get<SpriteRenderer>("LadderTop").color.a);
        Assert.False(run.Find("ContinuePanel").activeSelf);
        // A second death in the same game gets no continue offer, and the rating prompt appears
        // instead.
        run.DiveToDeath();
        run.Act("wait 1.4");
        Assert.False(run.Find("ContinuePanel").activeSelf);
        Assert.True(run.Find("Comment").activeSelf);
        // Dismissing the prompt and replaying starts a new game, in which Revive works again. This
        // is why the offer counts as once per game, not once per session.
        run.Act("click No", "wait 1", "click Replay", "wait 3");
        run.DiveToDeath();
        run.Act("click Revive", "wait 1.5");
        Assert.Equal(2, Player.health);
        Assert.False(run.Find("ContinuePanel").activeSelf);
    }

    [Fact]
    public void SkipGoesToGameOver()
    {
        using var run = new Run();
        run.Play();
        run.DiveToDeath();
        run.Act("click Skip");
        Assert.Equal("GAMEOVER", run.Scene);
    }

    [Fact]
    public void CheckpointSaveRaisesTheNextStart()
    {
        using var run = new Run();
        // Only the third jump brings up the checkpoint. Saving there stores progress 3, and the
        // next gameplay start uses it: 3 plus three ladder heights, with three FakeLadder clones.
        run.Play(invincible: true);
        run.Act("tap", "wait 2.5", "tap", "wait 2.5");
        Assert.False(run.Find("Checkpoint").activeSelf);
        run.Act("tap", "wait 2.5");
        Assert.True(run.Find("Checkpoint").activeSelf);
        run.Act("click Save");
        Assert.Equal(3, PlayerPrefs.GetInt("progress"));
        Assert.False(run.Find("Checkpoint").activeSelf);
        SceneLoader.current.GotoScene("GAMEPLAY");
        run.Act("wait 2");
        Assert.Equal(3 + 3 * Ladder.height, Player.startingHeight, 2);
        Assert.Equal(3, Engine.Objects.Count(g => g.name == "FakeLadder(Clone)"));
    }

    [Fact]
    public void TutorialShowsUntilTheFirstJumpOnly()
    {
        using var run = new Run();
        run.Play();
        // The tutorial is fully visible until the first jump sets "tuto" to 1. After that it stays
        // hidden even in a freshly loaded gameplay scene.
        Assert.Equal(1, run.Get<CanvasGroup>("Tutorial").alpha, 2);
        run.Act("tap", "wait 0.5");
        Assert.Equal(1, PlayerPrefs.GetInt("tuto"));
        Assert.Equal(0, run.Get<CanvasGroup>("Tutorial").alpha, 2);
        SceneLoader.current.GotoScene("GAMEPLAY");
        run.Act("wait 2");
        Assert.Equal(0, run.Get<CanvasGroup>("Tutorial").alpha, 2);
    }

    [Fact]
    public void PauseCountsDownAndResumes()
    {
        using var run = new Run();
        run.Play();
        // Pausing sets timeScale to 0 and shows digit 3. Each digit lasts under 0.9 s, and a tap
        // during the countdown does not start play. After about 2.5 s timeScale is back to 1, and
        // the next Pause stops time again.
        run.Act("click Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("3", run.Get<Image>("CountdownDigit").sprite.name);
        run.Act("tap", "wait 0.9");
        Assert.False(Player.GameReady);
        Assert.Equal("2", run.Get<Image>("CountdownDigit").sprite.name);
        run.Act("wait 0.8");
        Assert.Equal("1", run.Get<Image>("CountdownDigit").sprite.name);
        run.Act("wait 0.8");
        Assert.Equal(1, Time.timeScale);
        Assert.False(run.Find("PauseCountdown").activeSelf);
        run.Act("click Pause");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void GameOverScreenRepliesReplayAndHome()
    {
        using var run = new Run(SystemLanguage.English, ("Comment", 1));
        run.Act("click REC");
        run.Play();
        Assert.True(ReplayKit.isRecording);
        // The test sets continueEvery to 5 before dying, then reaches GAMEOVER after 1.4 s of
        // waiting without clicking Skip, with the HUD faded out at 0.5 s.
        Manager.current.continueEvery = 5;
        run.DiveToDeath();
        run.Act("wait 0.5");
        Assert.Equal(0, run.Get<CanvasGroup>("HUD").alpha, 2);
        run.Act("wait 0.9");
        Assert.Equal("GAMEOVER", run.Scene);
        Assert.False(ReplayKit.isRecording);
        Assert.Equal(1, Time.timeScale);
        run.Act("wait 1", "click Share");
        // The share on the game-over screen pays 5 diamonds.
        Assert.Equal("5", run.Text("Diamonds"));
        Assert.Equal(0, run.Find("GameOverPanel").transform.localPosition.y, 2);
        // Replay first fades the panel out while still in GAMEOVER and loads GAMEPLAY only after
        // 0.9 s in all. The sun then fades in over roughly the next second.
        run.Act("click Replay", "wait 0.4");
        Assert.Equal("GAMEOVER", run.Scene);
        Assert.Equal(0, run.Get<CanvasGroup>("GameOverPanel").alpha, 2);
        run.Act("wait 0.5");
        Assert.Equal("GAMEPLAY", run.Scene);
        run.Act("wait 0.3");
        Assert.InRange(run.Get<SpriteRenderer>("Sun").color.a, 0.1f, 0.9f);
        run.Act("wait 1");
        Assert.Equal(1, run.Get<SpriteRenderer>("Sun").color.a, 2);
        SceneLoader.current.GotoScene("GAMEOVER");
        run.Act("wait 1", "click Home", "wait 0.1");
        Assert.Equal("GAMEOVER", run.Scene);
        run.Act("wait 0.8");
        Assert.Equal("HOME", run.Scene);
    }

    [Fact]
    public void RatingPromptAnswersAreSaved()
    {
        using var run = new Run();
        run.Play();
        run.DiveToGameOver();
        Assert.True(run.Find("Comment").activeSelf);
        run.Act("click No");
        // Answering No stores 2 in "Comment" and starts the TimeCD countdown without leaving the
        // game-over scene.
        Assert.Equal(2, PlayerPrefs.GetInt("Comment"));
        Assert.True(TimeCD.current.IsRunning);
        Assert.Equal("GAMEOVER", run.Scene);
        run.Act("click Replay", "wait 2");
        run.DiveToGameOver();
        Assert.Equal("GAMEOVER", run.Scene);
    }

    [Fact]
    public void ThanksOpensTheRatingPage()
    {
        using var run = new Run();
        run.Play();
        Manager.current.Comment.SetActive(true);
        run.Act("click Thanks");
        // Thanks opens the rating page, stores 1 in "Comment" and moves to GAMEOVER.
        Assert.Contains("OpenURL: https://play.example/apps/publish", run.Output);
        Assert.Equal(1, PlayerPrefs.GetInt("Comment"));
        Assert.Equal("GAMEOVER", run.Scene);
    }

    [Fact]
    public void CharactersCycleBuyAndSelect()
    {
        // Buying the 20-diamond character takes 25 down to 5, and its label turns to SELECT. The
        // second Select picks it as the player's character.
        using var run = new Run(SystemLanguage.English, ("diamonds", 25));
        run.Act("click Characters", "wait 1");
        Assert.Equal("SELECT", run.Text("SelectLabel"));
        run.Act("click Next", "wait 1");
        Assert.Equal("1rosa-up", run.Get<SpriteRenderer>("Character").sprite.name);
        Assert.Equal("20", run.Text("SelectLabel"));
        run.Act("click Select");
        Assert.Equal(5, PlayerPrefs.GetInt("diamonds"));
        Assert.Equal("SELECT", run.Text("SelectLabel"));
        run.Act("click Select");
        Assert.Equal("1rosa", Player.character);
        run.Act("click Previous", "wait 1", "click Previous", "wait 1");
        Assert.Equal("2kenji-up", run.Get<SpriteRenderer>("Character").sprite.name);
        // After two Previous clicks the shown character is 2kenji. Clicking Select here leaves the
        // count at 5.
        run.Act("click Select");
        Assert.Equal(5, PlayerPrefs.GetInt("diamonds"));
        run.Act("click Back", "wait 1", "click Play", "wait 1");
        // The chosen character must carry over to the player sprite in the game scene.
        Assert.Equal("1rosa-up", run.Get<SpriteRenderer>("Player").sprite.name);
    }

    [Fact]
    public void SharePaysFiveDiamondsTwice()
    {
        using var run = new Run(SystemLanguage.German);
        // Three shares pay only twice, 5 + 5 = 10. The share text must be the German message for 0
        // m joined with the game title by "|".
        run.Act("click Share", "click Share", "click Share");
        Assert.Equal("Ich bin aus 0m gesprungen! Schaffst du mehr?|Turmspringen", UnityHelper.shares[0]);
        Assert.Equal(10, PlayerPrefs.GetInt("diamonds"));
        Assert.Equal("10", run.Text("Diamonds"));
    }

    [Fact]
    public void VideoAwardGivesFiveDiamonds()
    {
        using var run = new Run();
        run.Act("click VideoAward");
        Assert.Equal(5, PlayerPrefs.GetInt("diamonds"));
        Assert.Equal("5", run.Text("Diamonds"));
        // The award callback resets the GetPlayVideoAward flag to 0 after paying out.
        Assert.Equal(0, ExtInit.Instance.GetPlayVideoAward);
    }

    [Fact]
    public void LinksOpenTheirPages()
    {
        using var run = new Run();
        run.Act("click Rate", "click MoreGames", "click Facebook", "click Twitter");
        Assert.Contains("OpenURL: http://itunes.apple.com/app/id1000000001", run.Output);
        Assert.Contains("OpenURL: https://store.example/developer/studio", run.Output);
        Assert.Contains("OpenURL: https://facebook.example/studio/", run.Output);
        Assert.Contains("OpenURL: https://twitter.example/studio", run.Output);
    }

    [Fact]
    public void LeaderboardsAndAchievementsShow()
    {
        using var run = new Run();
        run.Act("click Leaderboard", "click GameCenter", "click Achievement");
        // Three clicks must together print 10 leaderboard lines and 8 achievement lines.
        Assert.Equal(10, run.Output.Split('\n').Count(l => l.StartsWith("Leaderboard shown:")));
        Assert.Equal(8, run.Output.Split('\n').Count(l => l.StartsWith("Achievement shown:")));
    }

    [Fact]
    public void RemoveAdsGreysTheButtonAndRestoreFindsNothing()
    {
        using (var run = new Run())
        {
            // A normal start prints the cross-promotion line twice. After buying no-ads and going
            // back home, no new line appears. A start with noads already set prints it once.
            Assert.Equal(2, run.Output.Split('\n').Count(l => l == "Ads: cross promotion shown"));
            run.Act("click RestoreIAP");
            Assert.Contains("Store: remove_ads not owned", run.Output);
            Assert.Equal(0, PlayerPrefs.GetInt("noads"));
            run.Act("click RemoveAds", "wait 0.2");
            Assert.Equal(1, PlayerPrefs.GetInt("noads"));
            Assert.False(run.Get<Button>("RemoveAds").interactable);
            // Buying no-ads disables the RemoveAds button and greys it to alpha 0.2.
            Assert.Equal(0.2f, run.Get<Image>("RemoveAds").color.a, 2);
            run.Act("click Play", "wait 1", "click Home");
            SceneLoader.current.GotoScene("HOME");
            run.Act("wait 1");
            Assert.Equal(2, run.Output.Split('\n').Count(l => l == "Ads: cross promotion shown"));
        }
        using (var run = new Run(SystemLanguage.English, ("noads", 1)))
            Assert.Equal(1, run.Output.Split('\n').Count(l => l == "Ads: cross promotion shown"));
    }

    [Fact]
    public void RestoreRemovesAdsForAnOwnedProduct()
    {
        using var run = new Run();
        AppStore.GrantForTest("remove_ads");
        run.Act("click RestoreIAP");
        Assert.Equal(1, PlayerPrefs.GetInt("noads"));
    }

    [Fact]
    public void ExitPromptHidesOnNoAndQuitsOnYes()
    {
        using var run = new Run();
        run.Act("key Escape");
        Assert.True(run.Find("ExitPrompt").activeSelf);
        run.Act("click No");
        Assert.False(run.Find("ExitPrompt").activeSelf);
        // Escape opens the exit prompt and No hides it again. The second Escape followed by Yes
        // asks the application to quit.
        Assert.Equal("2", run.Get<Image>("No").sprite.name);
        run.Act("key Escape", "click Yes");
        Assert.True(Application.quit);
    }

    [Fact]
    public void ShareImageDrawsDigitsInOrderWithTheMarkCentred()
    {
        using var run = new Run();
        var image = Helper.Create(42);
        // The dark pixels in the image's middle row are collected where green drops below 0.99;
        // there must be 24 of them.
        var glyphs = Enumerable.Range(0, image.width).Select(x => image.GetPixel(x, image.height / 2)).Where(c => c.g < 0.99f).ToList();
        Assert.Equal(24, glyphs.Count);
        // The first, ninth and seventeenth dark pixels must carry these three green values, which
        // fixes the order in which the glyphs are drawn from left to right.
        Assert.Equal(new[] { 80 / 255f, 40 / 255f, 0f }, new[] { glyphs[0].g, glyphs[8].g, glyphs[16].g });
        int first = Enumerable.Range(0, image.width).First(x => image.GetPixel(x, image.height / 2).g < 0.99f);
        int last = Enumerable.Range(0, image.width).Last(x => image.GetPixel(x, image.height / 2).g < 0.99f);
        // With the mark centred, the first and last dark columns sum to about the width. For
        // example, with width 200, first 80 and last 120, 80 + 120 - 200 = 0, well inside ±30.
        Assert.InRange(first + last - image.width, -30, 30);
    }

    [Fact]
    public void RecordingRunsFromRunStartToGameOver()
    {
        using var run = new Run(SystemLanguage.English, ("Comment", 1));
        run.Act("click REC");
        // Pressing REC on the home screen only arms recording. Recording starts with the run and
        // stops at game over.
        Assert.False(ReplayKit.isRecording);
        run.Play();
        Assert.True(ReplayKit.isRecording);
        run.DiveToGameOver();
        Assert.False(ReplayKit.isRecording);
    }

    [Fact]
    public void MenuLabelsShareTheSmallestSize()
    {
        using var run = new Run();
        // Every TextMeshProUGUI under Menu, found through GetComponentsInChildren, must end up at
        // the single size 30.
        var sizes = run.Find("Menu").GetComponentsInChildren<TMPro.TextMeshProUGUI>().Select(t => t.fontSize).Distinct();
        Assert.Equal(new[] { 30f }, sizes);
    }
}
