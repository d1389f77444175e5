// The engine's part of the game: the four scenes built in C# with the project's components as each
// scene holds them, the prefabs behind Manager's references, inspector values and button wiring.
// Art is blank placeholders; sounds are clips with a length only.
using System;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using AnimType = EaseAnimation.AnimType;
using To = EaseAnimation.AnimDirection;

/// <summary>
/// Each scene builder creates its objects directly, with no scene file. It fills the components'
/// inspector fields by hand and wires buttons with listeners. The objects are found later by name
/// through Program's click and show actions.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // These names are the ones SceneManager.LoadScene and SceneLoader.GotoScene are called
        // with.
        Engine.AddScene("HOME", Home);
        Engine.AddScene("CHARACTERS", Characters);
        Engine.AddScene("GAMEPLAY", Gameplay);
        Engine.AddScene("GAMEOVER", GameOverScene);
    }

    static GameObject Obj(string name, Transform parent, params Type[] types)
    {
        var go = new GameObject(name, types);
        // Passing false for worldPositionStays keeps the child's local position, so a new child
        // sits at its parent's origin. A null parent leaves the object at the root.
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// RectTransform is added first so the object is laid out as a UI element.
    /// </summary>
    static GameObject UI(string name, Transform parent, params Type[] types) =>
        Obj(name, parent, types.Prepend(typeof(RectTransform)).ToArray());

    static GameObject At(this GameObject go, float x, float y)
    {
        // z is kept, so the camera's later z offset survives and sprites stay at their own depth.
        go.transform.localPosition = new Vector3(x, y, go.transform.localPosition.z);
        return go;
    }

    static GameObject Off(this GameObject go)
    {
        // Objects built hidden stay off until game code enables them, as Player.Die does with the
        // continue panel.
        go.SetActive(false);
        return go;
    }

    static TextMeshProUGUI Label(GameObject parent, string text, float size = 36)
    {
        // The label is named after its parent plus "Label". Its size is a starting size, since
        // autosizing is on.
        var label = UI(parent.name + "Label", parent.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        label.text = text;
        label.fontSize = size;
        label.enableAutoSizing = true;
        return label;
    }

    /// <summary>
    /// The label shows the name in capitals ("RemoveAds" shows "REMOVEADS"). Program.Click finds
    /// the button by object name, not by label.
    /// </summary>
    static GameObject Button(string name, Transform parent, UnityAction onClick, float labelSize = 36)
    {
        var go = UI(name, parent, typeof(Image), typeof(Button));
        go.GetComponent<Button>().onClick.AddListener(onClick);
        Label(go, name.ToUpper(), labelSize);
        return go;
    }

    static GameObject Call(string name, Transform parent, ExtCall.Action action, UnityAction also = null)
    {
        ExtCall call = null;
        // The lambda reads call only when clicked, and by then the line below has assigned it.
        // Execute runs first, then the extra action. Play, for example, runs ExtCall's play action
        // and then starts the exit to GAMEPLAY.
        var go = Button(name, parent, () => { call.Execute(); also?.Invoke(); });
        call = go.AddComponent<ExtCall>();
        call.action = action;
        return go;
    }

    /// <summary>
    /// Every field the animation needs is set here. Each animation gets its own new OnPlay and
    /// OnComplete events, which the continue panel's ease-out relies on when it adds a listener.
    /// With the default OnCall trigger, an animation plays only when something calls it.
    /// </summary>
    static EaseAnimation Ease(GameObject go, AnimType type, To direction, Vector3 vector, float duration, float delay = 0,
                              EaseAnimation.PlayTrigger play = EaseAnimation.PlayTrigger.OnCall, Ease ease = DG.Tweening.Ease.OutQuad)
    {
        var anim = go.AddComponent<EaseAnimation>();
        anim.animType = type;
        anim.direction = direction;
        anim.vector = vector;
        anim.duration = duration;
        anim.delay = delay;
        anim.play = play;
        anim.easeType = ease;
        anim.OnPlay = new UnityEvent();
        anim.OnComplete = new UnityEvent();
        return anim;
    }

    static EaseAnimator Animator(GameObject go, params EaseAnimation[] animations)
    {
        var animator = go.AddComponent<EaseAnimator>();
        animator.animations = animations;
        // A fresh onComplete lets Exits attach the scene change to this animator.
        animator.onComplete = new UnityEvent();
        return animator;
    }

    /// <summary>The screen's exits: each eases the screen out and opens its scene once the ease-out has completed.</summary>
    static Func<string, UnityAction> Exits(EaseAnimator easeOut, Action easeOutScreen)
    {
        // All exits from one screen share this single slot, so the last exit clicked decides the
        // scene. Example: Play sets next to "GAMEPLAY" and eases the screen out; when the ease-out
        // completes, GotoScene("GAMEPLAY") runs. The listener is added once per animator, not once
        // per exit.
        string next = null;
        easeOut.onComplete.AddListener(() => SceneLoader.current.GotoScene(next));
        return scene => () => { next = scene; easeOutScreen(); };
    }

    /// <summary>
    /// The sprite carries the object's name, so the show action prints a recognisable sprite name
    /// for each placeholder.
    /// </summary>
    static Sprite Blank(string name) => new Sprite { name = name, texture = new Texture2D(1, 1), textureRect = new Rect(0, 0, 1, 1) };

    static GameObject Sprite(string name, Transform parent, params Type[] types)
    {
        var go = Obj(name, parent, types.Prepend(typeof(SpriteRenderer)).ToArray());
        go.GetComponent<SpriteRenderer>().sprite = Blank(name);
        return go;
    }

    static AudioSource Audio(GameObject go, string clip, float length, bool playOnAwake = false)
    {
        var source = go.AddComponent<AudioSource>();
        // The clip is made from a name and a length only; playOnAwake decides whether it starts by
        // itself.
        source.clip = new AudioClip(clip, length);
        source.playOnAwake = playOnAwake;
        return source;
    }

    /// <summary>The camera and the sky that FadingGroup fades; every scene has both.</summary>
    static Transform Stage()
    {
        Camera();
        return Sky();
    }

    static GameObject Camera()
    {
        // The MainCamera tag lets Camera.main find this camera, which Player.Fall uses to turn the
        // touch into a world x. The camera then sits 10 units back on z.
        var cam = Obj("Main Camera", null, typeof(Camera)).At(0, 0);
        cam.tag = "MainCamera";
        cam.transform.localPosition += new Vector3(0, 0, -10);
        return cam;
    }

    static Transform Sky()
    {
        var sky = Obj("Sky", null, typeof(FadingGroup));
        // The Sun is a child of the FadingGroup sky and starts fully transparent.
        Sprite("Sun", sky.transform).At(1.5f, 3).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        // The Cloud is created at the root rather than under Sky, and carries JoinFadingGroup
        // instead.
        Sprite("Cloud", null, typeof(Cloud), typeof(JoinFadingGroup)).At(-1, 2).GetComponent<Cloud>().speed = 0.4f;
        return sky.transform;
    }

    static Transform Canvas() => UI("Canvas", null).transform;

    static void Home()
    {
        Stage();
        // SceneLoader's own summary calls this object persistent. Only HOME builds it, so the
        // other scenes reach ExtInit.Instance, SceneLoader.current and TimeCD.current through it.
        var ext = Obj("ExtInit", null);
        var init = ext.AddComponent<ExtInit>();
        // SelectCharacter charges this price: with 25 diamonds, buying a character leaves 5.
        init.characterPrice = 20;
        init.iapIDs = new[] { "remove_ads" };
        init.leaderboardIDs = new[] { GlobalEnum.leaderboard_the_highest_dive, GlobalEnum.leaderboard_most_failed_dive, GlobalEnum.leaderboard_most_gems_collected,
                                      GlobalEnum.leaderboard_most_dive_completed, GlobalEnum.leaderboard_tatal_diving_distance };
        init.adsID = "ads-id";
        init.storeID = "1000000001";
        init.hashtag = "#dive";
        init.fonts = new[] { new TMP_FontAsset { name = "LatinFont" }, new TMP_FontAsset { name = "WideFont" } };
        var helper = ext.AddComponent<Helper>();
        // The background track plays on awake. The loop and death clips are kept as separate clips
        // for Helper.
        helper.backgroundTrack = Audio(ext, "none", 1, true);
        helper.loop = new AudioClip("loop", 30);
        helper.death = new AudioClip("death", 2);
        ext.AddComponent<CharacterSet>();
        ext.AddComponent<SceneLoader>();
        ext.AddComponent<TimeCD>();
        ext.AddComponent<PlayVideoBannerShow>();

        var canvas = Canvas();
        var title = UI("Title", canvas, typeof(TextMeshProUGUI));
        title.GetComponent<TextMeshProUGUI>().text = "DIVE";
        var menu = UI("Menu", canvas, typeof(CanvasGroup), typeof(FontSizeRegulator));
        var home = canvas.gameObject.AddComponent<global::Home>();
        // The title slides in from 600 up with OutBack while the menu fades in 0.1 s later.
        // "default" gives the trigger enum's zero value.
        home.easeIn = Animator(title, Ease(title, AnimType.Anchor, To.From, new Vector3(0, 600), 0.5f, 0, default, DG.Tweening.Ease.OutBack),
                                      Ease(menu, AnimType.fade, To.From, Vector3.zero, 0.4f, 0.1f));
        home.easeOut = Animator(menu, Ease(menu, AnimType.fade, To.To, Vector3.zero, 0.3f));

        var m = menu.transform;
        // Home.current.EaseOut plays the ease-out whose completion loads the scene chosen by the
        // exit.
        var leave = Exits(home.easeOut, () => global::Home.current.EaseOut());
        Call("Play", m, ExtCall.Action.play, leave("GAMEPLAY"));
        Call("Characters", m, ExtCall.Action.characters, leave("CHARACTERS"));
        AudioController audio = null;
        // The listener reads audio only on click, after AddComponent has assigned it.
        audio = Button("Audio", m, () => audio.SwitchAudio(), 30).AddComponent<AudioController>();
        Call("Rate", m, ExtCall.Action.Rate);
        Call("MoreGames", m, ExtCall.Action.MoreGames);
        Call("Facebook", m, ExtCall.Action.Facebook);
        Call("Twitter", m, ExtCall.Action.Twitter);
        Call("Share", m, ExtCall.Action.Share);
        Call("RemoveAds", m, ExtCall.Action.RemoveAds);
        Call("RestoreIAP", m, ExtCall.Action.RestoreIAP);
        Call("GameCenter", m, ExtCall.Action.ShowLeaderboard);
        Call("REC", m, ExtCall.Action.ReplayKit);
        var ui = canvas.gameObject.AddComponent<GameUI>();
        ui.Leaderboard = Call("Leaderboard", m, ExtCall.Action.Leaderboard);
        ui.Achievement = Call("Achievement", m, ExtCall.Action.Achievement);
        ui.videoGameObj = Call("VideoAward", m, ExtCall.Action.VideoAward);
        ui.videoGameObj.AddComponent<DOTweenAnimation>();
        ui.videoGameObj.AddComponent<PlayOnEnable>();
        ui.VideoBackGround = UI("VideoBackGround", m, typeof(Image));
        // CrossPromo has no button; it is set to execute by itself through AutoExecute.
        var promo = UI("CrossPromo", canvas, typeof(ExtCall)).GetComponent<ExtCall>();
        promo.action = ExtCall.Action.CrossPromo;
        promo.AutoExecute = true;
        // Each scene builds its own Diamonds display, so the count shows on every screen.
        UI("Diamonds", canvas, typeof(TextMeshProUGUI), typeof(Diamonds));

        var exit = canvas.gameObject.AddComponent<ExitApp>();
        // The exit prompt starts hidden; Yes and No call ExitApp's methods by the names they
        // carry.
        exit.exitApp = UI("ExitPrompt", canvas).Off();
        Button("Yes", exit.exitApp.transform, () => exit.YseExit());
        exit.noObj = Button("No", exit.exitApp.transform, () => exit.NoClose());
    }

    static void Characters()
    {
        Stage();
        var canvas = Canvas();
        var screen = canvas.gameObject.AddComponent<CharacterScreen>();
        var character = Sprite("Character", null, typeof(Character)).At(0, 1);
        // The character's four eases move it to x -5, back to 0, to x 5 and back to 0, each taking
        // 0.25 s.
        Animator(character, Ease(character, AnimType.Position, To.To, new Vector3(-5, 1), 0.25f), Ease(character, AnimType.Position, To.To, new Vector3(0, 1), 0.25f),
                            Ease(character, AnimType.Position, To.To, new Vector3(5, 1), 0.25f), Ease(character, AnimType.Position, To.To, new Vector3(0, 1), 0.25f));
        var buttons = UI("Buttons", canvas, typeof(CanvasGroup));
        screen.easeIn = Animator(buttons, Ease(buttons, AnimType.fade, To.From, Vector3.zero, 0.4f));
        screen.easeOut = Animator(buttons, Ease(buttons, AnimType.fade, To.To, Vector3.zero, 0.3f));
        var c = character.GetComponent<Character>();
        Button("Next", buttons.transform, () => c.Next());
        Button("Previous", buttons.transform, () => c.Previous());
        SelectCharacter select = null;
        // The Select button's child label is the text SelectCharacter.UpdateButton rewrites on
        // Start, to "SELECT" or to the price. The lambda reads select only after it is assigned.
        select = Button("Select", buttons.transform, () => select.Select()).AddComponent<SelectCharacter>();
        // The Back button gets its own one-exit Exits, leading to HOME.
        Button("Back", buttons.transform, Exits(screen.easeOut, () => CharacterScreen.current.EaseOut())("HOME"));
        UI("Diamonds", canvas, typeof(TextMeshProUGUI), typeof(Diamonds));
    }

    static GameObject Bird(string name, Enemy.BirdType type)
    {
        var bird = Sprite(name, null, typeof(BoxCollider2D), typeof(Enemy));
        bird.GetComponent<BoxCollider2D>().size = new Vector2(0.9f, 0.5f);
        bird.GetComponent<Enemy>().type = type;
        // Manager receives what Engine.Prefab returns for each built object.
        return Engine.Prefab(bird);
    }

    static GameObject Pickup(string name, Type kind)
    {
        var item = Sprite(name, null, typeof(CircleCollider2D));
        // PowerUp's trigger plays this AudioSource and disables this CircleCollider2D, so both
        // must be on the pickup.
        Audio(item, name + "Sound", 0.5f);
        item.AddComponent(kind);
        item.GetComponent<CircleCollider2D>().radius = 0.3f;
        return Engine.Prefab(item);
    }

    static GameObject LadderPrefab(string name, bool fake)
    {
        // Each ladder starts at y 4.85. Its hidden Marker holds the Value text that Distance
        // writes. A fake ladder points fakeDistance at its own Distance.
        var ladder = Sprite(name, null, typeof(Ladder), typeof(Distance)).At(0, 4.85f);
        var marker = Obj("Marker", ladder.transform, typeof(TextMeshPro)).Off();
        ladder.GetComponent<Distance>().dist = new[] { Obj("Value", marker.transform, typeof(TextMeshPro)).GetComponent<TextMeshPro>() };
        if (fake) ladder.GetComponent<Ladder>().fakeDistance = ladder.GetComponent<Distance>();
        return Engine.Prefab(ladder);
    }

    static GameObject Effect(string name) =>
        Obj(name, null, typeof(EffectHandler)).At(100, 100).Off().With(go => Audio(go, name + "Sound", 0.6f, true));

    static GameObject With(this GameObject go, Action<GameObject> init)
    {
        init(go);
        return go;
    }

    static FallingAntagonist Diver(string name, FallingAntagonist.FallerType type, int min, int max)
    {
        // Divers are built hidden at the root; unlike the birds and pickups, they are not passed
        // to Engine.Prefab.
        var go = Sprite(name, null, typeof(BoxCollider2D)).Off();
        Audio(go, name + "Sound", 1);
        var diver = go.AddComponent<FallingAntagonist>();
        diver.type = type;
        diver.FasterThanPlayerByPercent = 20;
        diver.minAppearance = min;
        diver.maxAppearance = max;
        return diver;
    }

    static void Gameplay()
    {
        // GAMEPLAY skips Stage: its sky is kept as the ladder top's parent, and its camera is made
        // later so it can get FollowPlayer.
        var sky = Sky();
        var managerObject = Obj("Manager", null);
        var manager = managerObject.AddComponent<Manager>();
        Audio(managerObject, "none", 1);
        // Player.Die offers the continue panel once Manager.canContinue reaches continueEvery,
        // here 1. It shows a video ad once canPopAD reaches AdEvery, here 2, unless the "noads"
        // preference is set.
        manager.AdEvery = 2;
        manager.continueEvery = 1;
        manager.checkpointEvery = 3;
        manager.birdsMinDistance = 20;
        manager.birdsMedDistance = 30;
        manager.birdsMaxDistance = 40;
        manager.medBirdsMinSpeed = 1; manager.medBirdsMaxSpeed = 2;
        manager.bigBirdsMinSpeed = 0.8f; manager.bigBirdsMaxSpeed = 1.5f;
        manager.smallBirdMinSpeed = 1.5f; manager.smallBirdMaxSpeed = 3;
        manager.shakeDuration = 0.3f; manager.shakeStrength = 0.3f; manager.shakeVibrato = 10; manager.shakeRandomness = 90;
        manager.largeBird = new AudioClip("largeBird", 1);
        manager.smallBird = new AudioClip("smallBird", 1);
        manager.enemies = new[] { Bird("BirdMedium", Enemy.BirdType.Medium), Bird("BirdBig", Enemy.BirdType.Big), Bird("BirdSmall", Enemy.BirdType.Small) };
        manager.diamond = Pickup("Diamond", typeof(Diamond));
        manager.powerup = Pickup("PowerUp", typeof(PowerUp));
        manager.ladderExtension = LadderPrefab("Ladder", false);
        manager.fakeLadder = LadderPrefab("FakeLadder", true);
        manager.cloudPrefab = Engine.Prefab(Sprite("SkyCloud", null, typeof(Cloud), typeof(JoinFadingGroup)).With(go => go.GetComponent<Cloud>().speed = 0.5f));
        manager.birdPrefab = Engine.Prefab(Sprite("SkyBird", null, typeof(Cloud), typeof(JoinFadingGroup)).With(go => go.GetComponent<Cloud>().speed = 1.5f));
        manager.divers = new[] { Diver("Bomb", FallingAntagonist.FallerType.Bomb, 2, 5), Diver("DivingBird", FallingAntagonist.FallerType.Bird, 2, 4) };
        manager.dust = Effect("Dust");
        manager.splash = Effect("Splash");
        manager.explosion = Effect("Explosion");

        var player = Sprite("Player", null, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(Player)).At(0, 3);
        // The "Player" tag is what PowerUp's trigger checks for.
        player.tag = "Player";
        player.GetComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.9f);
        // Player.Start plays this rise and waits delay plus duration, 0 + 1 = 1 s, before placing
        // antagonists. Player.Splash adds one ladder height to its vector on each climb.
        var rise = Ease(player, AnimType.Position, To.From, Vector3.zero, 1f);
        player.AddComponent<CallLadderTop>().caller = rise;
        // The ladder top also gets a one-second ease, whose vector Splash raises together with the
        // player's.
        var top = Sprite("LadderTop", sky, typeof(FadeOnJump)).At(0, 2.2f);
        top.tag = "Respawn";
        Ease(top, AnimType.Position, To.From, Vector3.zero, 1f);
        Camera().AddComponent<FollowPlayer>().offset = 2;

        var canvas = Canvas();
        var hud = UI("HUD", canvas, typeof(CanvasGroup), typeof(HealthUI));
        var fade = hud.AddComponent<HighDiveEasing>();
        fade.animType = AnimType.fade; fade.vector = Vector3.zero; fade.duration = 0.3f; fade.onGameover = true;
        fade.OnPlay = new UnityEvent(); fade.OnComplete = new UnityEvent();
        hud.GetComponent<HealthUI>().hearts = new[] { UI("Heart1", hud.transform, typeof(Image)).GetComponent<Image>(), UI("Heart2", hud.transform, typeof(Image)).GetComponent<Image>() };
        UI("Diamonds", hud.transform, typeof(TextMeshProUGUI), typeof(Diamonds));
        var scene = canvas.gameObject.AddComponent<GamePlayScene>();
        scene.easeIn = Animator(hud, Ease(hud, AnimType.fade, To.From, Vector3.zero, 0.3f));
        scene.easeIn.play = EaseAnimator.PlayTrigger.OnStart;
        scene.easeOut = Animator(hud, Ease(hud, AnimType.fade, To.To, Vector3.zero, 0.3f));
        // Pause runs ExtCall's GamePause and then sets timeScale 0, so a show action afterwards
        // prints timeScale 0.
        manager.GamePause = Call("Pause", hud.transform, ExtCall.Action.GamePause, () => Manager.current.SetTimeScale(0));
        // The countdown starts hidden, with the digit image under it.
        manager.GamepauseText = UI("PauseCountdown", canvas).Off();
        manager.texts = UI("CountdownDigit", manager.GamepauseText.transform, typeof(Image));

        var panel = manager.continuePanel = UI("ContinuePanel", canvas, typeof(Continue)).Off();
        // The panel slides up from 2000 below each time it is enabled, as when Player.Die
        // activates it. Its ease-out deactivates it again when it completes.
        Ease(panel, AnimType.Anchor, To.From, new Vector3(0, -2000), 0.4f, 0, EaseAnimation.PlayTrigger.OnEnable);
        var easeOut = Ease(panel, AnimType.Anchor, To.To, new Vector3(0, -2000), 0.4f);
        easeOut.OnComplete.AddListener(() => panel.SetActive(false));
        Animator(panel, easeOut);
        Call("Revive", panel.transform, ExtCall.Action.ShowRewardedAd);
        // Skip goes straight to ExtInit's game-over path, with no revive.
        Button("Skip", panel.transform, () => ExtInit.Instance.GameOverImmediately());

        manager.checkpoint = UI("Checkpoint", canvas).Off();
        // Save runs before ReInitiateCheckpoint.
        Button("Save", manager.checkpoint.transform, () => { Manager.current.Save(); Manager.current.ReInitiateCheckpoint(); });

        var tutorial = manager.tutorial = UI("Tutorial", canvas, typeof(CanvasGroup));
        // The tutorial starts invisible. Its animator fades it to 1, runs the hand's endless yoyo
        // wiggle and pulse (loopTimes -1), then fades it out.
        tutorial.GetComponent<CanvasGroup>().alpha = 0;
        var hand = UI("Hand", tutorial.transform);
        var wiggle = Ease(hand, AnimType.Position, To.To, new Vector3(0, -60), 0.6f);
        wiggle.loopType = EaseAnimation.LoopingType.Yoyo; wiggle.loopTimes = -1;
        var pulse = Ease(hand, AnimType.Scale, To.To, new Vector3(1.2f, 1.2f, 1), 0.6f);
        pulse.loopType = EaseAnimation.LoopingType.Yoyo; pulse.loopTimes = -1;
        Animator(tutorial, Ease(tutorial, AnimType.fade, To.To, Vector3.one, 0.4f), wiggle, pulse, Ease(tutorial, AnimType.fade, To.To, Vector3.zero, 0.3f));

        // The recording mark and comment prompt start hidden. Player.Die shows Comment when the
        // "Comment" preference is not 1 and TimeCD is not running.
        manager.REC = UI("RecordingMark", canvas).Off();
        manager.Comment = UI("Comment", canvas).Off();
        Call("Thanks", manager.Comment.transform, ExtCall.Action.ThanksComment);
        Call("No", manager.Comment.transform, ExtCall.Action.NoComment);
        Call("Never", manager.Comment.transform, ExtCall.Action.CruelRefusedToComment);
    }

    static void GameOverScene()
    {
        Stage();
        var canvas = Canvas();
        var panel = UI("GameOverPanel", canvas, typeof(CanvasGroup));
        var over = canvas.gameObject.AddComponent<GameOver>();
        // The game-over panel drops in from 800 up with OutBack and fades out in 0.3 s on exit.
        over.easeIn = Animator(panel, Ease(panel, AnimType.Anchor, To.From, new Vector3(0, 800), 0.5f, 0, default, DG.Tweening.Ease.OutBack));
        over.easeOut = Animator(panel, Ease(panel, AnimType.fade, To.To, Vector3.zero, 0.3f));
        // Replay and Home share one next-scene slot, so the exit clicked last decides where the
        // ease-out leads.
        var leave = Exits(over.easeOut, () => GameOver.current.EaseOut());
        Button("Replay", panel.transform, leave("GAMEPLAY"));
        Button("Home", panel.transform, leave("HOME"));
        Call("Share", panel.transform, ExtCall.Action.Share);
        UI("Diamonds", canvas, typeof(TextMeshProUGUI), typeof(Diamonds));
    }
}
