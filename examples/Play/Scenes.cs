/*
 * Builds the objects of the two scenes: MainMenu with its script and two buttons, and Scene_1 with
 * the game script on the camera, the hero, the answer buttons, menus, texts and prefabs. Make and
 * its helpers put each object straight into the running scene. Layer and Pickup go through
 * Engine.Prefab instead, so only their Instantiate copies ever run. The builders are meant to run
 * inside Engine.Open, after the previous scene's objects are cleared.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part of loading a scene: builds the objects that the scripts find, read or expose,
/// as the scene files would. Art is blank: sprites and clips are only named.
/// </summary>
public static class Scenes {

    /// <summary>
    /// Registering a name again replaces its builder. These names must match what Open and
    /// LoadLevel are given.
    /// </summary>
    public static void Register() {
        SceneManager.Register("MainMenu", MainMenuScene);
        SceneManager.Register("Scene_1", Scene1);
    }

    public static void MainMenuScene() {
        var menu = Make("MainMenu").AddComponent<MainMenu>();
        menu.click = new AudioClip { name = "click" };
        menu.clickVolume = 1;
        // Each button calls its method only when Engine.Click finds it by name, active and
        // interactable.
        MakeButton("Continue", menu.ClicContinue);
        MakeButton("Quit", menu.KeyQuit);
    }

    public static void Scene1() {
        var camera = Make("Main Camera");
        var game = camera.AddComponent<GeneraticTerrain>();
        camera.AddComponent<ReclamaShow>();
        game.buttonAudioTrue = new AudioClip { name = "right" };
        game.go = new AudioClip { name = "go" };
        game.click = new AudioClip { name = "click" };
        game.GamOve = new AudioClip { name = "gameover" };
        // The chained assignment sets all four volumes to 1.
        game.buttonVolume = game.goVolume = game.clickVolume = game.GamOveVolume = 1;
        // Named shape0 to shape28 and clock0 to clock8.
        game.sp = Sprites("shape", 29);
        game.timeSprite = Sprites("clock", 9);

        // Boxes touch when both centre gaps, doubled, are under the summed sizes. With a 0.8
        // pickup box, that means |dx| < 1.15 and |dy| < 1.9 from this hero.
        var hero = Make("Di", 0, -5);
        hero.AddComponent<DiegoPos>();
        hero.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 3);
        game.hiro = hero.transform;
        // The position is set in full, because a parent does not move its children's positions.
        var body = Make("Diego", 0, -5, hero.transform);
        var foot = body.AddComponent<FootDiego>();
        foot.foot = new AudioClip { name = "foot" };
        foot.footVolume = 1;
        var animator = body.AddComponent<Animator>();
        animator.clip = new AnimationClip { name = "stand" };
        // At 0.02 s a frame, FootPlay fires on frames 10 and 30 of each 0.8 s loop while
        // "posicion" is set. It reaches the scripts of this body object.
        var run = new AnimationClip { name = "run", length = 0.8f };
        run.events.Add(new AnimationEvent { time = 0.2f, functionName = "FootPlay" });
        run.events.Add(new AnimationEvent { time = 0.6f, functionName = "FootPlay" });
        animator.clipsOnBool["posicion"] = run;

        var canvas = Make("CanvasButtonFigure");
        var answers = Enumerable.Range(0, 3).Select(i => {
            // Each Select call has its own i, so the three buttons at x -3, 0 and 3 call
            // ButtonControl with 0, 1 and 2.
            var button = MakeButton("Button" + (i + 1), () => game.ButtonControl(i), canvas.transform);
            button.transform.position = new Vector2(3 * i - 3, 0);
            var image = button.gameObject.AddComponent<ButtonImage>();
            // Every answer button shares the one sprite array with the game.
            image.sprites = game.sp;
            image.img = button.gameObject.AddComponent<Image>();
            return button.gameObject;
        }).ToArray();
        game.button1 = answers[0];
        game.button2 = answers[1];
        game.button3 = answers[2];
        game.point = new[] { Make("Point0", 0, -2).transform, Make("Point1", 0, 2).transform };
        MakeButton("ButtonPaus", game.OnClicPause);
        MakeButton("Play", game.PlayGameKey);
        // While this parent is inactive, Find and Live skip its three buttons.
        game.canvasPausMenu = Make("CanvasPausMenu", active: false);
        MakeButton("Continue", game.PlayGameKey, game.canvasPausMenu.transform);
        MakeButton("Restart", game.KeyRestart, game.canvasPausMenu.transform);
        MakeButton("Menu", game.MainMenu, game.canvasPausMenu.transform);
        game.buttonRestart = MakeButton("ButtonRestart", game.KeyRestart).gameObject;
        // Starts hidden.
        game.buttonRestart.SetActive(false);

        // Its texts are children, so they stay hidden with it.
        game.panelResultat = Make("PanelResultat", active: false);
        var result = game.panelResultat.AddComponent<Resultat>();
        var panel = game.panelResultat.transform;
        result.mony = MakeText("Coins", panel);
        result.kristal = MakeText("Crystals", panel);
        result.avto = MakeText("Boosters", panel);
        result.clock = MakeText("Clocks", panel);
        result.score = MakeText("Result", panel);
        result.timeGame = MakeText("RunTime", panel);
        game.TimeObj = Make("Time");
        // Print reads this sprite's name, and it also needs Wheel to exist whenever Di does.
        game.TimeObj.AddComponent<SpriteRenderer>().sprite = game.timeSprite[0];
        game.clockBonusRef = MakeButton("ButtonFrozen", game.ClicFrozenButton).gameObject;
        // MakeText starts every text at "0".
        game.countClock = MakeText("Freezes");
        game.balls = MakeText("Score");
        game.timeSuprerP = MakeText("BoosterTime");
        game.timeSuprerP.gameObject.SetActive(false);
        Make("Wheel").AddComponent<ImgRotation>();

        // A prefab is outside the scene. Instantiate copies its components field by field, so a
        // clone inherits the speed, tag, clips and box size set here.
        game.terrainBufer = Engine.Prefab("Terrain");
        game.terrainBufer.AddComponent<SpriteRenderer>();
        game.terrainBufer.AddComponent<TerrainPosicion>();
        game.backgraundBuf = Layer("Backgraund", 0.1f);
        game.fonBuf1 = Layer("Fon1", 0.2f);
        game.fonBuf2 = Layer("Fon2", 0.3f);
        game.fonBuf3 = Layer("Fon3", 0.4f);
        game.oblocaBuf1 = Layer("Obloca1", 0.6f);
        game.oblocaBuf2 = Layer("Obloca2", 0.8f);
        game.effectPlatform = Engine.Prefab("Effect");
        // A 0.3 s clip that loops by default.
        game.effectPlatform.AddComponent<Animator>().clip = new AnimationClip { name = "effect", length = 0.3f };
        game.effectPlatform.AddComponent<EffectPlatform>();
        game.mony = Pickup("Mony", "mony");
        game.sabfir = Pickup("Sabfir", "sab");
        game.bonus = Pickup("Bonus", "bon");
        // The four pickups differ only in name and tag. All four carry the same set of sound
        // clips.
        game.clockBonus = Pickup("ClockBonus", "clock");
    }

    static Sprite[] Sprites(string name, int count) {
        return Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();
    }

    /// <summary>
    /// The new object is already in the scene. An inactive object also hides its children, through
    /// activeInHierarchy.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null, bool active = true) {
        var made = new GameObject(name);
        made.transform.position = new Vector2(x, y);
        made.transform.parent = parent;
        made.SetActive(active);
        return made;
    }

    static Button MakeButton(string name, Action click, Transform parent = null) {
        var button = Make(name, parent: parent).AddComponent<Button>();
        // Click invokes every action in this list, in order.
        button.onClick.Add(click);
        return button;
    }

    static Text MakeText(string name, Transform parent = null) {
        var text = Make(name, parent: parent).AddComponent<Text>();
        text.text = "0";
        return text;
    }

    static GameObject Layer(string name, float speed) {
        var layer = Engine.Prefab(name);
        layer.AddComponent<Background>().speed = speed;
        return layer;
    }

    /// <summary>
    /// Its 0.8 box makes contact with the hero possible, since Collide only pairs boxes.
    /// </summary>
    static GameObject Pickup(string name, string tag) {
        var pickup = Engine.Prefab(name);
        pickup.tag = tag;
        pickup.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
        var mony = pickup.AddComponent<Mony>();
        mony.monyClip = new AudioClip { name = "coin" };
        mony.KristalKlip = new AudioClip { name = "crystal" };
        mony.TimeKlip = new AudioClip { name = "clock" };
        mony.speedClip = new AudioClip { name = "booster" };
        return pickup;
    }
}
