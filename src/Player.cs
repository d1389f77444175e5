using System.Collections;
using UnityEngine;

/// <summary>
/// The diver: comes down onto the ladder top, jumps on a tap, falls toward the touch, splashes and
/// climbs the grown ladder, or dies at its last heart. Its events drive the other scripts.
/// </summary>
public class Player : MonoBehaviour
{
    public delegate void Tracker();
    public static Tracker OnInit, OnLadderTop, OnIdle, OnJump, OnDie, OnSplash, OnGameOver;

    public static Player current;
    public static float startingHeight;
    public static bool GameReady;
    public static int health;
    public static string character;

    public float maxFallingSpeed = 12;
    public float acceleration = 20;
    public float steeringSpeed = 6;

    private bool idle;
    private float speed;

    private void Awake()
    {
        current = this;
        GameReady = false;
    }

    /// <summary>
    /// The player and the ladder top come down into place; the birds are placed once Manager has
    /// started the run.
    /// </summary>
    private IEnumerator Start()
    {
        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Characters/" + character + "-up");
        if (OnInit != null) OnInit();
        EaseAnimation rise = GetComponent<EaseAnimation>();
        rise.Execute(false);
        Manager.current.PlaceLadder(false);
        yield return new WaitForSeconds(rise.delay + rise.duration);
        Manager.current.PlaceAntagonist();
        Idle();
    }

    private void Update()
    {
        if (PowerUp.remainningDuration > 0)
            PowerUp.remainningDuration -= Time.deltaTime;

        if (idle && !ExtInit.Instance.GetGamePause && Input.GetMouseButtonDown(0))
            Jump();
        else if (GameReady)
            Fall();
    }

    void Jump()
    {
        idle = false;
        Manager.current.RemoveTutorial();
        GameReady = true;
        speed = 0;
        ShowEffect(Manager.current.dust);
        if (OnJump != null) OnJump();
        Manager.currBombCount++;
        Manager.currBirdCount++;
        Manager.current.SendDiver();
    }

    /// <summary>
    /// Speeds up to maxFallingSpeed and moves sideways toward the touch, within the screen.
    /// </summary>
    void Fall()
    {
        speed = Mathf.MoveTowards(speed, maxFallingSpeed, acceleration * Time.deltaTime);
        float touchX = Mathf.Clamp(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, -Helper._screenLimit.x, Helper._screenLimit.x);
        Vector3 pos = transform.position;
        pos.x = Mathf.MoveTowards(pos.x, touchX, steeringSpeed * Time.deltaTime);
        pos.y -= speed * Time.deltaTime;
        transform.position = pos;
        if (pos.y <= Helper._screenLimit.y)
            Splash();
    }

    void Splash()
    {
        GameReady = false;
        if (OnSplash != null) OnSplash();
        ShowEffect(Manager.current.splash);

        // The next segment's marker reads the new distance when it starts.
        Distance.Value += 17;
        Manager.current.PlaceLadder(true);
        Vector3 up = new Vector3(0, Ladder.height, 0);
        startingHeight += Ladder.height;
        transform.position = new Vector3(0, startingHeight, transform.position.z);
        Manager.ladderTop.transform.position += up;
        GetComponent<EaseAnimation>().vector += up;
        Manager.ladderTop.GetComponent<EaseAnimation>().vector += up;
        FollowPlayer.current.Init();
        Manager.current.PlaceAntagonist();
        Manager.current.PlaceSkyObjects();

        Manager.currCheckpointCount++;
        if (Manager.currCheckpointCount == Manager.nextCheckpoint)
            Manager.current.Checkpoint();
        PlayerPrefs.SetInt("Achievement", PlayerPrefs.GetInt("Achievement") + 1);
        PlayerPrefs.SetInt("SumMeter", PlayerPrefs.GetInt("SumMeter") + Distance.Value);
        if (Distance.Value > PlayerPrefs.GetInt("HighMeter"))
            PlayerPrefs.SetInt("HighMeter", Distance.Value);
        if (OnLadderTop != null) OnLadderTop();
        Idle();
    }

    void Idle()
    {
        idle = true;
        if (OnIdle != null) OnIdle();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (!GameReady || (!col.GetComponent<Enemy>() && !col.GetComponent<FallingAntagonist>()))
            return;
        if (PowerUp.remainningDuration > 0 || Manager.current.invincibleMode)
            return;
        health--;
        HealthUI.current.UpdateLife();
        Manager.current.ShakeCamera();
        ShowEffect(Manager.current.explosion);
        if (health <= 0)
            StartCoroutine(Die());
    }

    /// <summary>
    /// Every continueEvery games the continue panel offers a revive by video; otherwise the game
    /// is over, with an ad every AdEvery games and the rating prompt until it is answered.
    /// </summary>
    IEnumerator Die()
    {
        GameReady = false;
        if (OnDie != null) OnDie();
        ExtInit.Instance.GetComponent<Helper>().DieAudio();
        PlayerPrefs.SetInt("DiveDieNum", PlayerPrefs.GetInt("DiveDieNum") + 1);

        if (Manager.canContinue >= Manager.current.continueEvery)
        {
            Manager.canContinue = 0;
            Manager.current.continuePanel.SetActive(true);
            FollowPlayer.current.Init(true);
            while (health <= 0)
                yield return null;
            transform.position = new Vector3(0, startingHeight, transform.position.z);
            Idle();
            yield break;
        }

        if (OnGameOver != null) OnGameOver();
        if (Manager.canPopAD >= Manager.current.AdEvery && PlayerPrefs.GetInt("noads") == 0)
        {
            ExtInit.Instance.ShowVideo();
            Manager.canPopAD = 0;
        }
        yield return new WaitForSeconds(1);
        if (PlayerPrefs.GetInt("Comment") != 1 && !TimeCD.current.IsRunning)
            Manager.current.Comment.SetActive(true);
        else
            SceneLoader.current.GotoScene("GAMEOVER");
    }

    void ShowEffect(GameObject effect)
    {
        effect.transform.position = transform.position;
        effect.SetActive(true);
    }
}
