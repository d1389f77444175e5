/*
 * These xUnit tests each start a fresh Run, which resets every script's statics and PlayerPrefs
 * and loads HOME, then drive the game through Run.Act commands and direct calls on Manager. They
 * read and overwrite static game state such as counters, difficulty limits, health and power-up
 * time, so they depend on Run's reset and on the collection-wide ban on parallel tests. Failure
 * can come from an assertion or from Run.Dispose, which fails the test if any script threw during
 * it.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, run inside the scenes the start program builds.</summary>
public class RuleTests
{
    /// <summary>
    /// Reads the private static currAntangDist by reflection. GetField returns null if the field is
    /// renamed, so GetValue then throws a NullReferenceException rather than failing a plain
    /// assertion.
    /// </summary>
    static float Spacing() => (float)typeof(Manager).GetField("currAntangDist", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

    /// <summary>
    /// Unity's bool conversion drops objects without an Enemy component. The test relies on the
    /// last remaining entry in Engine.Objects being the bird placed most recently.
    /// </summary>
    static Enemy Newest() => Engine.Objects.Select(g => g.GetComponent<Enemy>()).Last(e => e);

    [Fact]
    public void DifficultyTiersUnlockOnceAndSpacingTightens()
    {
        using var run = new Run();
        run.Play();
        var m = Manager.current;
        // Reaching tier1 unlocks enemy index 2, queues index 1 as the next bird, and sets the
        // medium and big speed limits.
        m.UpdateDifficulty(m.tier1);
        Assert.Equal((2, 1), (Manager.maxEnemyIndex, Manager.NextEnemyIndex));
        Assert.Equal((m.medBirdsMaxSpeed, m.bigBirdsMinSpeed), (Manager.MedMax, Manager.BigMax));
        // Clearing NextEnemyIndex and then repeating tier1 shows the unlock runs only once: the
        // value stays 0.
        Manager.NextEnemyIndex = 0;
        m.UpdateDifficulty(m.tier1);
        Assert.Equal(0, Manager.NextEnemyIndex);
        m.UpdateDifficulty(m.tier2);
        Assert.Equal((3, 2, m.bigBirdsMaxSpeed), (Manager.maxEnemyIndex, Manager.NextEnemyIndex, Manager.BigMax));
        Assert.Equal(m.smallBirdMinSpeed, Manager.SmallMax);
        m.UpdateDifficulty(m.tier5);
        Assert.Equal((2, m.smallBirdMaxSpeed), (Manager.maxDiverIndex, Manager.SmallMax));

        // Spacing drops as difficulty rises: 4 at difficulty 0, 3 just past half of tier3, and 2
        // past tier3, each checked to 3 decimal places.
        m.UpdateDifficulty(0);
        Assert.Equal(4, Spacing(), 3);
        m.UpdateDifficulty(m.tier3 / 2 + 1);
        Assert.Equal(3, Spacing(), 3);
        m.UpdateDifficulty(m.tier3 + 1);
        Assert.Equal(2, Spacing(), 3);
    }

    [Fact]
    public void NewBirdsTakeCrossingAndItemInPriorityOrder()
    {
        using var run = new Run();
        run.Play();
        var m = Manager.current;
        // Both crossing counters are full, so the full crossing wins and only its counter goes
        // back to 0.
        Manager.currEdgeCross = Manager.currFullCross = 20;
        m.PlaceAntagonist();
        Assert.Equal(Enemy.CrossingType.Full, Newest().cross);
        Assert.Equal(0, Manager.currFullCross);

        // At tier3, with the diamond and edge counters full, the first bird gets the edge crossing
        // and the power-up, and the diamond waits for the next bird.
        m.UpdateDifficulty(m.tier3);
        Manager.currDiamondCount = 20;
        Manager.currEdgeCross = 20;
        m.PlaceAntagonist();
        Assert.Equal(Enemy.CrossingType.Edge, Newest().cross);
        Assert.True(Newest().powerUpTime);
        Assert.False(Newest().diamondTime);
        m.PlaceAntagonist();
        Assert.True(Newest().diamondTime);
        // Direction points toward the centre: a bird placed at negative x gets dir 1.
        Assert.Equal(Newest().transform.position.x < 0 ? 1 : -1, Newest().dir);
    }

    /// <summary>
    /// Spawns a bird of prefab 0 at height 40 with the given crossing and direction, then runs 900
    /// frames while tracking the lowest and highest x it reaches.
    /// </summary>
    static (float min, float max) Path(Enemy.CrossingType cross, int dir, float x)
    {
        var bird = Object.Instantiate(Manager.current.enemies[0], new Vector3(x, 40), Quaternion.identity).GetComponent<Enemy>();
        bird.cross = cross;
        bird.dir = dir;
        float min = x, max = x;
        for (int i = 0; i < 900; i++)
        {
            Engine.Frame();
            min = System.Math.Min(min, bird.transform.position.x);
            max = System.Math.Max(max, bird.transform.position.x);
        }
        return (min, max);
    }

    [Fact]
    public void BirdsShuttleAlongTheirCrossing()
    {
        using var run = new Run();
        run.Play();
        float limit = Helper._screenLimit.x;
        var full = Path(Enemy.CrossingType.Full, 1, 0);
        // The bounds are compared exactly, so turning points must clamp to these values. Full
        // spans the whole screen, Mid spans half the width, Side runs from the left edge to -0.5,
        // and Edge stays in the outer left quarter.
        Assert.Equal((-limit, limit), (full.min, full.max));
        var mid = Path(Enemy.CrossingType.Mid, 1, 0);
        Assert.Equal((-limit / 2, limit / 2), (mid.min, mid.max));
        var side = Path(Enemy.CrossingType.Side, -1, -1);
        Assert.Equal((-limit, -0.5f), (side.min, side.max));
        var edge = Path(Enemy.CrossingType.Edge, 1, -2);
        Assert.Equal((-limit, -limit / 2), (edge.min, edge.max));
    }

    [Fact]
    public void OnlyOneSidedRandomPathsGetAMirror()
    {
        using var run = new Run();
        run.Play();
        // Scene birds are counted first, so that only birds added here are checked.
        int before = Engine.Objects.Count(g => g.GetComponent<Enemy>());
        for (int i = 0; i < 6; i++)
            Object.Instantiate(Manager.current.enemies[0], new Vector3(0.2f, 30 + i), Quaternion.identity).GetComponent<Enemy>().dir = 1;
        run.Act("wait 0.1");
        // The count rises by exactly 6, so none of these birds produced a mirror.
        Assert.Equal(before + 6, Engine.Objects.Count(g => g.GetComponent<Enemy>()));
        for (int i = 0; i < 6; i++)
        {
            // Each bird of its own type, with birdIndex as Manager.CallAntagonist sets it.
            var bird = Object.Instantiate(Manager.current.enemies[i % 3], new Vector3(1.5f, 50 + i), Quaternion.identity).GetComponent<Enemy>();
            bird.dir = 1;
            bird.birdIndex = i % 3;
        }
        run.Act("wait 0.1");
        // The filter at y of 30 or above leaves out birds the scene placed on its own.
        var mirrors = Engine.Objects.Select(g => g.GetComponent<Enemy>()).Where(e => e && e.isMirror && e.transform.position.y >= 30).ToList();
        Assert.NotEmpty(mirrors);
        // Every mirror sits on the opposite side, left of -0.7, and at y of 50 or above, so all of
        // them come from the second batch.
        Assert.All(mirrors, e => Assert.True(e.transform.position.x < -0.7f && e.transform.position.y >= 50));
        // Subtracting 50 from y gives back i, and i % 3 names the prefab, so each mirror has the
        // type of its source bird.
        Assert.All(mirrors, e => Assert.Equal(Manager.current.enemies[(int)(e.transform.position.y - 50) % 3].GetComponent<Enemy>().type, e.type));
        Assert.Contains(mirrors, e => e.type != Enemy.BirdType.Medium);
        run.Act("wait 0.1");
        // After another wait the mirror count is unchanged, so mirrors do not mirror themselves.
        Assert.Equal(mirrors.Count, Engine.Objects.Count(g => g.GetComponent<Enemy>() && g.GetComponent<Enemy>().isMirror));
    }

    [Fact]
    public void SendDiverPrefersTheBombThenTheBird()
    {
        using var run = new Run();
        run.Play();
        var m = Manager.current;
        // Below tier4, SendDiver activates no diver.
        m.SendDiver();
        Assert.DoesNotContain(m.divers, d => d.gameObject.activeSelf);
        m.UpdateDifficulty(m.tier4);
        // With both counters full, the bomb in divers[0] is chosen. It starts one unit past the
        // left screen edge and its counter resets.
        Manager.currBombCount = Manager.currBirdCount = 10;
        m.SendDiver();
        Assert.True(m.divers[0].gameObject.activeSelf);
        Assert.False(m.divers[1].gameObject.activeSelf);
        Assert.Equal(-Helper._screenLimit.x - 1, m.divers[0].transform.position.x, 2);
        Assert.Equal(0, Manager.currBombCount);
        // At tier5 the bird diver in divers[1] appears 3.5 units above the player.
        m.UpdateDifficulty(m.tier5);
        Manager.currBirdCount = 10;
        m.SendDiver();
        Assert.True(m.divers[1].gameObject.activeSelf);
        Assert.Equal(Player.current.transform.position.y + 3.5f, m.divers[1].transform.position.y, 2);
    }

    [Fact]
    public void AnimatorSumsTheDelaysOfActiveEntries()
    {
        using var run = new Run();
        var go = new GameObject("Animated", typeof(CanvasGroup));
        var off = new GameObject("Off");
        off.SetActive(false);
        // The same object appears three times and the inactive one once, so active and inactive
        // entries are mixed.
        var anims = new[] { go, go, off, go }.Select((g, i) => g.AddComponent<EaseAnimation>()).ToArray();
        // ToList forces the lazy Select to run, which is what performs the delay assignments.
        new[] { 0.2f, 0.3f, 5f, 0.1f }.Select((d, i) => anims[i].delay = d).ToList();
        var animator = go.AddComponent<EaseAnimator>();
        animator.animations = anims.Append(null).ToArray();
        animator.onComplete = new UnityEngine.Events.UnityEvent();
        int completed = 0;
        animator.onComplete.AddListener(() => completed++);
        animator.Play();
        // The delays add up over active entries only: 0.2, then 0.2+0.3=0.5, then 0 for the
        // inactive one, then 0.5+0.1=0.6. The trailing null entry is skipped.
        Assert.Equal(new[] { 0.2f, 0.5f, 0f, 0.6f }, anims.Select(a => (float)System.Math.Round(a.effectiveDelay, 3)));
        run.Act("wait 1");
        // Once the animation has played, the last entry's effectiveDelay is back to its own 0.1.
        Assert.Equal(0.1f, anims[3].effectiveDelay);
        run.Act("wait 0.2");
        Assert.Equal(1, completed);
    }

    [Fact]
    public void HitsHurtOnlyADiverWithoutShield()
    {
        using var run = new Run();
        run.Play();
        // An unshielded hit takes health to 2.
        run.BirdAtDiver();
        run.Act("wait 0.1");
        Assert.Equal(2, Player.health);
        // Invincible mode blocks the hit, and the tap before the next hit follows the same steps
        // as DiveToDeath.
        Manager.current.invincibleMode = true;
        run.Act("tap");
        run.BirdAtDiver();
        run.Act("wait 0.1");
        Assert.Equal(2, Player.health);
        Manager.current.invincibleMode = false;
        // Any remaining power-up time acts as a shield until it runs out. The hit after the extra
        // 0.2-second wait costs a heart.
        PowerUp.remainningDuration = 0.2f;
        run.BirdAtDiver();
        run.Act("wait 0.1");
        Assert.Equal(2, Player.health);
        run.Act("wait 0.2");
        run.BirdAtDiver();
        run.Act("wait 0.1");
        Assert.Equal(1, Player.health);
    }

    [Fact]
    public void GameOverShowsAnAdEveryAdEveryGamesUnlessAdsAreRemoved()
    {
        // Setting Comment to 1 keeps the rating panel out of the way. The first game over shows no
        // ad, the second shows one, and canPopAD returns to 0.
        using (var run = new Run(SystemLanguage.English, ("Comment", 1)))
        {
            Die(run);
            Assert.DoesNotContain("showAd", run.Output);
            run.Act("click Replay", "wait 2");
            Die(run);
            Assert.Contains("showAd", run.Output);
            Assert.Equal(0, Manager.canPopAD);
        }
        using (var run = new Run(SystemLanguage.English, ("Comment", 1), ("noads", 1)))
        {
            // With noads set, a full ad counter still shows nothing.
            Manager.canPopAD = 5;
            Die(run);
            Assert.DoesNotContain("showAd", run.Output);
        }
    }

    static void Die(Run run)
    {
        // Play is clicked only from HOME, since Replay has already restarted the game.
        if (run.Scene == "HOME") run.Play();
        run.DiveToGameOver();
        Assert.Equal("GAMEOVER", run.Scene);
    }

    [Fact]
    public void NeverSavesTheAnswerWithoutCooldown()
    {
        using var run = new Run();
        run.Play();
        // The comment panel is opened by hand. Never stores 1 under Comment, starts no cooldown
        // and ends on GAMEOVER.
        Manager.current.Comment.SetActive(true);
        run.Act("click Never");
        Assert.Equal(1, PlayerPrefs.GetInt("Comment"));
        Assert.False(TimeCD.current.IsRunning);
        Assert.Equal("GAMEOVER", run.Scene);
    }

    [Fact]
    public void SharePaysNothingOnceFaceBookIsSet()
    {
        // With FaceBook already set, sharing is still recorded but adds no diamonds.
        using var run = new Run(SystemLanguage.English, ("FaceBook", 1));
        run.Act("click Share");
        Assert.Single(UnityHelper.shares);
        Assert.Equal(0, PlayerPrefs.GetInt("diamonds"));
    }

    [Fact]
    public void BuyingWithTooFewDiamondsChangesNothing()
    {
        // With 19 diamonds, one short of the 20 shown on the label, selecting leaves diamonds and
        // the current character unchanged.
        using var run = new Run(SystemLanguage.English, ("diamonds", 19));
        run.Act("click Characters", "wait 1", "click Next", "wait 1", "click Select");
        Assert.Equal(19, PlayerPrefs.GetInt("diamonds"));
        Assert.Equal("20", run.Text("SelectLabel"));
        Assert.Equal("0walter", Player.character);
        // Two more Next clicks go from index 1 through 2 and back to 0walter, so browsing wraps
        // after the third character.
        run.Act("click Next", "wait 1", "click Next", "wait 1");
        Assert.Equal("0walter-up", run.Get<SpriteRenderer>("Character").sprite.name);
    }

    [Fact]
    public void TheCharactersScreenShowsTheLastBrowsedOneAgain()
    {
        using var run = new Run();
        // Leaving and reopening the screen still shows 1rosa, and Next continues from there to
        // 2kenji.
        run.Act("click Characters", "wait 1", "click Next", "wait 1", "click Back", "wait 1", "click Characters", "wait 1");
        Assert.Equal("1rosa-up", run.Get<SpriteRenderer>("Character").sprite.name);
        Assert.Equal("20", run.Text("SelectLabel"));
        run.Act("click Next", "wait 1");
        Assert.Equal("2kenji-up", run.Get<SpriteRenderer>("Character").sprite.name);
    }
}
