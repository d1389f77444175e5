/*
 * Runs a climbing level. On load it rebuilds the ladder up to the saved height, and as the player
 * climbs it spawns antagonists, divers, pickups and sky decoration, raising difficulty by distance
 * tiers. Awake restores the height and places the player, ladder top and scenery. Start resets the
 * static spawn state, which would otherwise carry over between scene loads, and fades the scene
 * in. Each CallAntagonist feeds a height into UpdateDifficulty, which unlocks features per tier
 * and advances counters; CallAntagonist then compares those counters with random thresholds to
 * pick power-ups, diamonds and crossing types. Save adds to the stored progress that Awake reads
 * on the next load.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Apple.ReplayKit;

public class Manager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake to the active instance so callers can reach it statically.
    /// </summary>
    public static Manager current;
    public static GameObject ladderTop;
    public static GameObject player;
    /// <summary>
    /// Vertical gap between player and ladder top at load, used to put the ladder top back under
    /// the moved player.
    /// </summary>
    public static float playerTopDif;
    /// <summary>
    /// Incremented in every Awake and not reset in Start, so it counts level loads in this session,
    /// as do canContinue, canPopAD and canIsOpenComment.
    /// </summary>
    public static int games;
    public static bool mustRecord;

    /// <summary>
    /// Index into enemies for the next antagonist; integer Random.Range excludes its upper bound,
    /// so with maxEnemyIndex 1 only enemies[0] spawns.
    /// </summary>
    public static int NextEnemyIndex;
    public static int maxEnemyIndex;
    public static int maxDiverIndex;
    /// <summary>
    /// One-time latches so each tier's settings apply once per run; Start clears them.
    /// </summary>
    private static bool tier0active = false, tier1active = false, tier2active = false, tier3active = false, tier4active = false, tier5active = false;
    [Header("DISTANCES AT WHICH DIFFICULTY IS RAISED")]
    public                             int     tier0                = 30, tier1 = 70, tier2 = 140, tier3 = 200, tier4 = 250, tier5            = 320;
    /// <summary>
    /// Feature gates opened by UpdateDifficulty and all closed again in Start.
    /// </summary>
    private static    bool   canDiamond, canPowerUp, canBomb, canBird, canEdgeCross;
    public static     int    canContinue = 0, canPopAD           = 0, canIsOpenComment = 0;
    private           int    startAtHeight;
    [Header("SANDBOX TESTING")]
    public            int    ForceStartingJumpTo = 0;
    public            bool   AllowEverythingToSpawn, invincibleMode;

    [Header("ADS & CHECKPOINT")]
    public  int   AdEvery;
    public  int   continueEvery;
    public  int   checkpointEvery;
    /// <summary>
    /// Each Min is set to its inspector minimum on every UpdateDifficulty call; each Max starts
    /// equal to the minimum in Start and is raised to the inspector maximum only when a tier
    /// unlocks it.
    /// </summary>
    public static float MedMin;
    public static float MedMax;
    public static float BigMin;
    public static float BigMax;
    public static float SmallMin;
    public static float SmallMax;
    /// <summary>
    /// Length of the current run of forced-side antagonists heading in direction lastAntagSide.
    /// </summary>
    private static int AntagSideCount = 0;
    private static int lastAntagSide = 1;

    [Header("POSSIBLE DISTANCES BETWEEN BIRDS BY SCREEN HEIGHT PERCENTAGE")]
    [Range(10, 100)]
    public float birdsMinDistance;
    [Range(10, 100)]
    public float birdsMedDistance;
    [Range(10, 100)]
    public float birdsMaxDistance;
    /// <summary>
    /// Spacing offsets between antagonists, ordered far, medium, tight.
    /// </summary>
    private float[] antDists;
    /// <summary>
    /// Spacing bound in use, picked from antDists by distance in UpdateDifficulty.
    /// </summary>
    private static float currAntangDist;


    [Header("BIRD SPEED VALUES")]
    [Range(0.1f, 10)]
    public float medBirdsMinSpeed;
    [Range(0.1f, 10)]
    public float medBirdsMaxSpeed;
    [Range(0.1f, 10)]
    public float bigBirdsMinSpeed;
    [Range(0.1f, 10)]
    public float bigBirdsMaxSpeed;
    [Range(0.1f, 10)]
    public float smallBirdMinSpeed;
    [Range(0.1f, 10)]
    public float smallBirdMaxSpeed;


    [Header("CAMERA SHAKE SETTINGS")]
    public float shakeDuration;
    [Range(0f, 5)]
    public float shakeStrength;
    [Range(0, 100)]
    public int   shakeVibrato;
    [Range(0, 100)]
    public float shakeRandomness;
    public bool  shakeSmoothFadeOut = false;


    [Header("REFERENCES")]
    public  AudioClip           largeBird;
    public  AudioClip           smallBird;
    public  FallingAntagonist[] divers;
    public  GameObject[]        enemies;
    public  GameObject          diamond;
    public  GameObject          powerup;
    public  GameObject          dust;
    public  GameObject          splash;
    public  GameObject          explosion;
    public  GameObject          ladderExtension;
    public  GameObject          fakeLadder;
    public  GameObject          cloudPrefab;
    public  GameObject          birdPrefab;
    public  GameObject          continuePanel;
    public  GameObject          checkpoint;
    public  GameObject          tutorial;
    public  GameObject          REC;
    public  GameObject          Comment;
    public  GameObject          GamePause;
    public  GameObject          GamepauseText;
    public  GameObject          texts;
    /// <summary>
    /// Captured in Start so ReInitiateCheckpoint can restore the checkpoint's anchored position.
    /// </summary>
    private Vector2             checkpointOriginalPos;

    public static int currCheckpointCount = 0;
    public static int nextCheckpoint;

    /// <summary>
    /// Each spawn feature pairs a current count with a threshold and fires only when the count
    /// exceeds it.
    /// </summary>
    public static int nextBombInit;
    public static int currBombCount     = 0;
    public static int nextBirdInit;
    public static int currBirdCount     = 0;
    public static int nextDiamondInit;
    public static int currDiamondCount  = 0;
    public static int nextPowerupInit;
    public static int currPowerupCount  = 0;
    public static int nextFullcross, nextMidCross, nextSideCross, nextEdgeCross;
    public static int currFullCross     = 0, currMidCross    = 0, currSideCross = 0, currEdgeCross = 0;
    /// <summary>
    /// Height of the most recently placed antagonist; the next one is offset from it.
    /// </summary>
    private static float latestAntagHeight;

    private void Awake()
    {
        if (Helper._isIOS10)
        {
            // 走客户端录制
            REC.SetActive(true);
        }

        current = this;
        // A nonzero ForceStartingJumpTo overrides the saved progress, the number of ladder
        // segments to start above the ground.
        startAtHeight          = ForceStartingJumpTo == 0 ? PlayerPrefs.GetInt("progress") : ForceStartingJumpTo;
        // Seventeen distance units per segment: a start height of 3 gives -1 + 51 = 50, matching
        // the fakeValue of the top rebuilt segment (2 * 17 + 16 = 50).
        Distance.Value = -1 + 17 * startAtHeight;
        games++;
        canContinue++;
        canPopAD++;
        canIsOpenComment++;

        // Both tag lookups must find an object, or reading its transform below throws.
        ladderTop       = GameObject.FindWithTag("Respawn");
        player          = GameObject.FindWithTag("Player");
        playerTopDif    = player.transform.position.y - ladderTop.transform.position.y;
        Vector3 tmpPos = ladderExtension.transform.position;
        // The next real extension goes directly above the rebuilt segments.
        tmpPos.y += startAtHeight * Ladder.height;
        Ladder.currExtensionPos = tmpPos;
        // Rebuilds the already-climbed ladder from fakeLadder copies, one per saved segment, each
        // with its own distance label and a cloud within 3 units of it.
        for (int i = 0; i < startAtHeight; i++)
        {
            float     x            = ladderExtension.transform.position.x;
            float     y            = ladderExtension.transform.position.y + i * Ladder.height;
            float     z            = ladderExtension.transform.position.z;
            GameObject ladder       = Instantiate(fakeLadder, new Vector3(x, y, z), Quaternion.identity);
            ladder.GetComponent<Ladder>().fakeValue = i * 17 + 16;
            Vector3 cloud = new Vector3(Random.Range(-Helper._screenLimit.x, Helper._screenLimit.x), Random.Range(ladder.transform.position.y - 3, ladder.transform.position.y + 3), cloudPrefab.transform.position.z);
            Instantiate(cloudPrefab, cloud, Quaternion.identity);
            // Random.value above 0.37 skips the bird, so one is placed about 37% of the time.
            if (Random.value > 0.37f)
                continue;
            Vector3 bird = new Vector3(Random.Range(-Helper._screenLimit.x, Helper._screenLimit.x), Random.Range(ladder.transform.position.y, ladder.transform.position.y + 4), birdPrefab.transform.position.z);
            Instantiate(birdPrefab, bird, Quaternion.identity);
        }

        Vector3 tmpPlayerPos = player.transform.position;
        // Moves the player up by the same number of segments as the ladder.
        tmpPlayerPos.y              += Ladder.height * startAtHeight;
        player.transform.position   =  tmpPlayerPos;
        Player.startingHeight       =  player.transform.position.y;

        // The ease targets of player and ladder top are set 7 units above their new positions.
        player.GetComponent<EaseAnimation>().vector = new Vector3(0, 7, 0) + player.transform.position;
        // Keeps the player-to-ladder-top gap measured before the move.
        ladderTop.transform.position                = new Vector3(0, Player.startingHeight   - playerTopDif, ladderTop.transform.position.z);
        ladderTop.GetComponent<EaseAnimation>().vector = new Vector3(0, 7, 0) + ladderTop.transform.position;

        // Spacing is an inspector percentage scaled by 0.02 of the screen limit and negated: with
        // a limit of 5 and birdsMaxDistance 50, a = -0.1 * 50 = -5.
        float max = -Helper._screenLimit.y * 0.02f;
        float a   = max * birdsMaxDistance;  //moving far
        float b   = max * birdsMedDistance;  //moving to the middle
        float c   = max * birdsMinDistance; //tightly packed

        antDists = new []{a, b, c};

        currAntangDist     = antDists[0];
        // The first antagonist is offset from 1.3 times the screen limit.
        latestAntagHeight  = Helper._screenLimit.y * 1.3f;

        // With tier5 at 0, the first difficulty update at any non-negative distance unlocks every
        // feature.
        if (AllowEverythingToSpawn)
        {
            tier5 = 0;
        }
    }

    /// <summary>
    /// Runs after Awake on each load; the static state reset here would otherwise keep values from
    /// the previous load.
    /// </summary>
    private System.Collections.IEnumerator Start()
    {
        PowerUp.remainningDuration  = 0;
        AntagSideCount = 0;
        maxEnemyIndex = maxDiverIndex = 1;
        // With maxEnemyIndex 1 this is always 0.
        NextEnemyIndex = Random.Range(0, maxEnemyIndex);
        tier5active = tier4active = tier3active = tier2active = tier1active = tier0active = false;
        canEdgeCross = canPowerUp = canBird = canBomb = canDiamond = false;
        MedMax                  = medBirdsMinSpeed;
        BigMax                  = bigBirdsMinSpeed;
        SmallMax                = smallBirdMinSpeed;
        currPowerupCount        = currDiamondCount = currBirdCount = currBombCount = 0;
        // Integer ranges exclude the upper bound: Random.Range(2, 4) yields 2 or 3.
        nextBombInit            = Random.Range(2, 4);
        nextBirdInit            = Random.Range(2, 4);
        nextDiamondInit         = Random.Range(2, 4);
        nextPowerupInit         = Random.Range(4, 9);
        nextFullcross           = Random.Range(4, 7);
        nextMidCross            = Random.Range(3, 6);
        nextSideCross           = Random.Range(1, 3);
        nextEdgeCross           = Random.Range(2, 4);
        currSideCross = currEdgeCross = currFullCross = currMidCross = 0;
        checkpointOriginalPos   = checkpoint.GetComponent<RectTransform>().anchoredPosition;
        currCheckpointCount     = 0;
        // The first Save adds checkpointEvery segments to the stored progress.
        nextCheckpoint          = checkpointEvery;
        if (mustRecord)
            StartRecording();

        // Waits 0.1 s before fading the group in.
        yield return new WaitForSeconds(0.1f);

        FadingGroup.current.Fade(1, 0.6f, true);
    }

    public void StartRecording()
    {
        ReplayKit.StartRecording();
    }

    /// <summary>
    /// Hides every diver, adds a cloud within 3 units of the next ladder extension and, about 37%
    /// of the time, a bird 1 to 2.6 units above the player's ease target.
    /// </summary>
    public void PlaceSkyObjects()
    {
        foreach (var diver in divers)
        {
            diver.gameObject.SetActive(false);
        }
        Vector3 cloud = new Vector3(Random.Range(-Helper._screenLimit.x, Helper._screenLimit.x), Random.Range(Ladder.currExtensionPos.y - 3, Ladder.currExtensionPos.y + 3), cloudPrefab.transform.position.z);
        Instantiate(cloudPrefab, cloud, Quaternion.identity);
        if (Random.value > 0.37f)
            return;
        Vector3 bird = new Vector3(Random.Range(-Helper._screenLimit.x, Helper._screenLimit.x), Random.Range(player.GetComponent<EaseAnimation>().vector.y + 1, player.GetComponent<EaseAnimation>().vector.y + 2.6f), birdPrefab.transform.position.z);
        Instantiate(birdPrefab, bird, Quaternion.identity);
    }

    /// <summary>
    /// True adds a ladder extension at Ladder.currExtensionPos, parented under the FadingGroup;
    /// false plays the ladder top's ease animation instead. The tutorial check runs either way.
    /// </summary>
    public void PlaceLadder(bool progress)
    {
        ShowTutorial();
        if (progress)
        {
            GameObject ladder = Instantiate(ladderExtension, Ladder.currExtensionPos, Quaternion.identity);
            ladder.transform.SetParent(FadingGroup.current.transform);
        }
        else
        {
            ladderTop.GetComponent<EaseAnimation>().Execute(false);
        }
    }

    public void PlaceAntagonist()
    {
        // Random x across the screen; y offset from the last antagonist by a random amount between
        // the current spacing and the far spacing.
        Vector3 pos = new Vector3(Random.Range(-Helper._screenLimit.x, Helper._screenLimit.x), latestAntagHeight+Random.Range(currAntangDist, antDists[0]),
                                  enemies[0].transform.position.z);

        CallAntagonist(pos);
    }

    private void CallAntagonist(Vector3 pos)
    {
        // Converts height to distance units at 16 per ladder height: with ladder height 2 and
        // pos.y 8, (10 / 2) * 16 = 80. It runs before the prefab pick and spawn checks, so a tier
        // that sets NextEnemyIndex decides this antagonist and the counters already include it.
        UpdateDifficulty((int)(((pos.y + Ladder.height) / Ladder.height) * 16));
        GameObject enemy = Instantiate(enemies[NextEnemyIndex], pos, Quaternion.identity);
        enemy.GetComponent<Enemy>().birdIndex = NextEnemyIndex;
        // Picks the prefab for the next call from the range allowed now.
        NextEnemyIndex               = Random.Range(0, maxEnemyIndex);
        latestAntagHeight = pos.y;
        // Chooses the sound played when the placement chain ends; a bird that is neither small nor
        // big gets no clip.
        if (enemy.GetComponent<Enemy>().type == Enemy.BirdType.Small)
            GetComponent<AudioSource>().clip = smallBird;
        else if (enemy.GetComponent<Enemy>().type == Enemy.BirdType.Big)
            GetComponent<AudioSource>().clip = largeBird;
        else
            GetComponent<AudioSource>().clip = null;

        // The power-up wins over the diamond, so one antagonist never gets both. With
        // nextPowerupInit 5 and the count reset to 0, the sixth following antagonist qualifies,
        // since the count is 6 by then.
        if (ShouldPowerUp())
        {
            enemy.GetComponent<Enemy>().powerUpTime = true;
            currPowerupCount               = 0;
            nextPowerupInit                = Random.Range(4, 8);
        }
        else if (ShouldDiamond())
        {
            enemy.GetComponent<Enemy>().diamondTime = true;
            currDiamondCount                = 0;
            // From distance 300 on, diamonds come sooner: thresholds 2-5 instead of 3-7.
            int min = Distance.Value >= 300 ? 2 : 3;
            int max = Distance.Value >= 300 ? 6 : 8;
            nextDiamondInit                 = Random.Range(min, max);
        }

        // Priority is edge (only once unlocked), full, mid, side, else random; only the chosen
        // type's counter resets, so the others keep counting and can win on later calls.
        Enemy.CrossingType cross = canEdgeCross && currEdgeCross > nextEdgeCross ? Enemy.CrossingType.Edge :
                                   currFullCross > nextFullcross                 ? Enemy.CrossingType.Full :
                                   currMidCross > nextMidCross                   ? Enemy.CrossingType.Mid :
                                   currSideCross > nextSideCross ? Enemy.CrossingType.Side : Enemy.CrossingType.Random;

        enemy.GetComponent<Enemy>().cross = cross;
        ResetCrossing(cross);
        // Antagonists spawned left of centre move right (1), others left (-1).
        enemy.GetComponent<Enemy>().dir = enemy.transform.position.x < 0? 1: -1;
        if (cross == Enemy.CrossingType.Side || cross == Enemy.CrossingType.Edge)
        {
            ForceAntagonistSide(enemy.GetComponent<Enemy>());
        }
        // Keeps chaining placements until the newest antagonist passes a margin set by the
        // starting height and the far spacing; the sound plays only for the last antagonist of the
        // chain.
        if (latestAntagHeight < Player.startingHeight - antDists[0] - 1)
        {
            PlaceAntagonist();
        }
        else
        {
            GetComponent<AudioSource>().Play();
        }
    }

    public void PlaceDiamond(Vector3 pos)
    {
        pos = new Vector3(pos.x, pos.y, diamond.transform.position.z);
        Instantiate(diamond, pos, Quaternion.identity);
    }

    public void PlacePowerUp(Vector3 pos)
    {
        pos = new Vector3(pos.x, pos.y, diamond.transform.position.z);
        Instantiate(powerup, pos, Quaternion.identity);
    }

    /// <summary>
    /// A bomb diver (divers[0]) takes priority over a bird diver (divers[1]); if neither is
    /// unlocked and due, nothing is sent.
    /// </summary>
    public void SendDiver()
    {
        int i = canBomb && currBombCount > nextBombInit ? 0 : canBird && currBirdCount > nextBirdInit ? 1 : -1;
        if (i == -1)
            return;
        // The bomb enters just past the left screen edge, the bird at a random x, both 3.5 units
        // above the player.
        float x = i == 1 ? Random.Range(-Helper._screenLimit.x, Helper._screenLimit.x) : -Helper._screenLimit.x - 1;
        float y = player.transform.position.y + 3.5f;
        float z = divers[i].transform.position.z;
        divers[i].transform.position = new Vector3(x, y, z);
        divers[i].gameObject.SetActive(true);
    }

    /// <summary>
    /// Integer scale only, so time is either paused (0) or runs at whole-number speeds.
    /// </summary>
    public void SetTimeScale(int scale)
    {
        Time.timeScale = scale;
    }

    bool ShouldPowerUp()
    {
        return canPowerUp && currPowerupCount > nextPowerupInit;
    }

    bool ShouldDiamond()
    {
        return canDiamond && currDiamondCount > nextDiamondInit;
    }

    /// <summary>
    /// Called with the height of each new antagonist: picks the spacing band, applies the highest
    /// tier reached once and advances the feature counters.
    /// </summary>
    public void UpdateDifficulty(int dist = 0)
    {
        BigMin = bigBirdsMinSpeed;
        MedMin = medBirdsMinSpeed;
        SmallMin = smallBirdMinSpeed;
        // With tier3 at 200: above 200 gives tight spacing, 101 to 200 medium, anything lower far.
        if (dist > tier3)
        {
            currAntangDist = antDists[2];
        }
        else if (dist > tier3 / 2)
        {
            currAntangDist = antDists[1];
        }
        else
        {
            currAntangDist = antDists[0];
        }

        // Tiers are tested from highest down and each applies once through its latch, so a run
        // starting at distance 260 with the default tiers applies only the tier-4 settings.
        if (dist >= tier5)
        {
            if (!tier5active)
            {
                // The top tier alone also unlocks bird divers.
                tier5active = canEdgeCross = canBird = canBomb = canPowerUp = canDiamond = true;
                MedMax                      = medBirdsMaxSpeed;
                BigMax                      = bigBirdsMaxSpeed;
                SmallMax                    = smallBirdMaxSpeed;
                maxDiverIndex   = 2;
                maxEnemyIndex   = 3;
            }
        }
        else if (dist >= tier4)
        {
            if (!tier4active)
            {
                tier4active = canEdgeCross = canBomb = canPowerUp = canDiamond = true;
                MedMax      = medBirdsMaxSpeed;
                BigMax      = bigBirdsMaxSpeed;
                SmallMax    = smallBirdMaxSpeed;
                maxDiverIndex   = 2;
                maxEnemyIndex   = 3;
            }
        }
        else if (dist >= tier3)
        {
            if (!tier3active)
            {
                tier3active = canEdgeCross = canPowerUp = canDiamond = true;
                // A threshold of 0 lets the very next antagonist carry a power-up.
                nextPowerupInit = 0;
                MedMax          = medBirdsMaxSpeed;
                BigMax          = bigBirdsMaxSpeed;
                SmallMax        = smallBirdMaxSpeed;
                maxDiverIndex   = 1;
                maxEnemyIndex   = 3;
            }
        }
        else if (dist >= tier2)
        {
            if (!tier2active)
            {
                tier2active = canDiamond = canEdgeCross = true;
                MedMax      = medBirdsMaxSpeed;
                BigMax      = bigBirdsMaxSpeed;
                maxDiverIndex   = 1;
                maxEnemyIndex   = 3;
                // Makes the third prefab spawn as soon as this tier is reached.
                NextEnemyIndex  = 2;
            }
        }
        else if (dist >= tier1)
        {
            if (!tier1active)
            {
                tier1active = canDiamond = true;
                MedMax      = medBirdsMaxSpeed;
                maxDiverIndex   = 1;
                maxEnemyIndex   = 2;
                NextEnemyIndex  = 1;
            }
        }
        else if (dist > tier0 && !tier0active)
        {
            tier0active = canDiamond = true;
            // Makes the next antagonist eligible for a diamond.
            nextDiamondInit = 0;
        }

        // Counters rise on every call whether or not the feature is unlocked, so a count can
        // already exceed its threshold when the feature unlocks.
        currDiamondCount++;
        currPowerupCount++;
        currMidCross++;
        currFullCross++;
        currEdgeCross++;
        currSideCross++;
    }

    /// <summary>
    /// Plays the first three tutorial animations only while the tutorial object is active and no
    /// earlier run has dismissed it.
    /// </summary>
    public void ShowTutorial()
    {
        if (tutorial.activeSelf && PlayerPrefs.GetInt("tuto") == 0)
        {
            tutorial.GetComponent<EaseAnimator>().Play(0, true);
            tutorial.GetComponent<EaseAnimator>().Play(1, true);
            tutorial.GetComponent<EaseAnimator>().Play(2, true);
        }
    }

    /// <summary>
    /// Plays the last tutorial animation and stores the dismissal, so ShowTutorial does nothing
    /// from then on.
    /// </summary>
    public void RemoveTutorial()
    {
        if (tutorial.activeSelf)
        {
            tutorial.GetComponent<EaseAnimator>().Play(tutorial.GetComponent<EaseAnimator>().animations.Length - 1, true);
            PlayerPrefs.SetInt("tuto", 1);
        }
    }

    public void Checkpoint()
    {
        checkpoint.SetActive(true);
    }

    public void ReInitiateCheckpoint()
    {
        checkpoint.GetComponent<RectTransform>().anchoredPosition = checkpointOriginalPos;
        checkpoint.SetActive(false);
    }

    /// <summary>
    /// With progress 20 and checkpointEvery 10 the stored value becomes 30, and the next load
    /// starts 30 segments up.
    /// </summary>
    public void Save()
    {
        PlayerPrefs.SetInt("progress", PlayerPrefs.GetInt("progress") + nextCheckpoint);
        currCheckpointCount = 0;
    }

    void Load(int Height)
    {
    }

    /// <summary>
    /// Resets only the chosen type's counter and draws its next threshold; the side and edge ranges
    /// here (1-3, 2-5) differ from the ones Start uses.
    /// </summary>
    private void ResetCrossing(Enemy.CrossingType cross)
    {
        switch (cross)
        {
            case Enemy.CrossingType.Full:
                Debug.Log("FULL");
                currFullCross  = 0;
                nextFullcross  = Random.Range(4, 7);
                break;
            case Enemy.CrossingType.Side:
                Debug.Log("SIDE");
                currSideCross  = 0;
                nextSideCross  = Random.Range(1, 4);
                break;
            case Enemy.CrossingType.Mid:
                Debug.Log("MID");
                currMidCross   = 0;
                nextMidCross   = Random.Range(3, 6);
                break;
            case Enemy.CrossingType.Edge:
                Debug.Log("EDGE");
                currEdgeCross  = 0;
                nextEdgeCross  = Random.Range(2, 6);
                break;
            default:
                Debug.Log("RANDOM");
                break;
        }
    }

    public void ShakeCamera()
    {
        // A zero duration turns shaking off.
        if (shakeDuration > 0)
        {
            Camera.main.DOShakePosition(shakeDuration, shakeStrength, shakeVibrato, shakeRandomness, shakeSmoothFadeOut);
        }
    }

    private void ForceAntagonistSide(Enemy antag)
    {
        // Each antagonist heading in lastAntagSide lengthens the run; the third in a row is
        // flipped to the other direction and the run restarts. Any other direction also restarts
        // it.
        if (Manager.lastAntagSide == antag.dir)
        {
            AntagSideCount++;
            if (AntagSideCount > 2)
            {
                antag.dir = -Manager.lastAntagSide;
            }
            else
            {
                return;
            }
        }
        AntagSideCount = 0;
    }
}
