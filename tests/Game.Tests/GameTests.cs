/*
 * Drives the game scenes the way a player would: open a scene, click buttons by object name,
 * advance frames, then read texts, sprites, positions and the sound and ad logs. The small helpers
 * turn these steps into game terms: the right and wrong answer buttons, dropped pickups, and a
 * loop that keeps the run alive until a given run time. Tests read static game state (run timer,
 * pickup counters, hero speed, game-over count) that carries over between tests and scenes, so
 * they run one at a time. Each test starts with Open or Play, which clears the sound and ad logs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays one part of the game as the player does, with clicks and waiting, in the
// scenes that examples/Play builds, and reads what the player would see or hear.
public class GameTests {

    /// <summary>
    /// Registers the scenes once, before any test opens one.
    /// </summary>
    static GameTests() {
        Scenes.Register();
    }

    /// <summary>
    /// Looked up again on every use, so after a restart or scene change it points at the objects
    /// that exist now.
    /// </summary>
    static GeneraticTerrain Game => GameObject.Find("Main Camera").GetComponent<GeneraticTerrain>();
    static Transform Hero => GameObject.Find("Di").transform;
    static bool Shown(string name) => GameObject.Find(name) != null;
    /// <summary>
    /// Text, Shape and Heard assume the object exists; Shown is the check for objects that may be
    /// absent.
    /// </summary>
    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    static string Shape(string button) => GameObject.Find(button).GetComponent<Image>().sprite.name;
    /// <summary>
    /// Counts every entry with this clip name, so a sound played twice counts as 2.
    /// </summary>
    static int Heard(string clip) => AudioSource.played.Count(c => c == clip);

    /// <summary>
    /// One frame runs before the logs are cleared, so whatever that first frame plays or shows is
    /// not counted by later Heard or ad checks.
    /// </summary>
    static void Open(string scene) {
        Engine.Open(scene);
        Engine.Step();
        AudioSource.played.Clear();
        Appodeal.shown.Clear();
    }

    /// <summary>
    /// Fails the test, with the object name as the message, when Engine.Click reports the click
    /// could not be made; where a refused click is expected, Engine.Click is called directly.
    /// </summary>
    static void Click(string name) {
        Assert.True(Engine.Click(name), name);
    }

    static void Play() {
        Open("Scene_1");
        Click("Play");
    }

    // The answer button that shows the shape of the first shaped platform ahead.
    static string RightButton() {
        // Reads the sprite name of the platform that PlatformEqual returns and picks the button
        // showing the same sprite. Single throws unless exactly one button matches, so every
        // caller also checks that the answer is unique.
        var shape = Game.PlatformEqual().GetComponent<SpriteRenderer>().sprite.name;
        return new[] { "Button1", "Button2", "Button3" }.Single(b => Shape(b) == shape);
    }

    static string WrongButton() {
        // RightButton is worked out again for each candidate. If Button1 is right, the result is
        // Button2.
        return new[] { "Button1", "Button2", "Button3" }.First(b => b != RightButton());
    }

    // A pickup made from the scene's own prefab, in the hero's way.
    static void Drop(GameObject prefab, float ahead) {
        // Placed at the hero's height, ahead on x, so the running hero meets it.
        var pickup = (GameObject)UnityEngine.Object.Instantiate(prefab);
        pickup.transform.position = new Vector2(Hero.position.x + ahead, Hero.position.y);
    }

    // Plays on, answering right whenever the hero nears a shaped platform, until the run time.
    static void PlayUntil(float runTime, Action eachFrame = null) {
        // Fails as soon as the results panel appears. The 8-unit answer distance comes in before
        // the 3.75 to 5 units at which a late answer ends the run. The click branch takes no
        // explicit step, and eachFrame runs after either branch. The loop only ends once the run
        // timer reaches runTime.
        while (GeneraticTerrain.mainTaimer < runTime) {
            Assert.False(Shown("PanelResultat"));
            if (Shown("Button1") && Game.PlatformEqual().transform.position.x - Hero.position.x < 8) Click(RightButton());
            else Engine.Step();
            eachFrame?.Invoke();
        }
    }

    [Fact]
    public void MainMenuContinueOpensScene1AndQuitEnds() {
        Open("MainMenu");
        Click("Continue");
        Assert.Equal("Scene_1", SceneManager.activeScene);
        Assert.True(Shown("Play"));
        Open("MainMenu");
        Click("Quit");
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void Scene1StartsWithTheStripTheBackgroundAndAStandingHero() {
        Open("Scene_1");
        // Ten platforms spaced 6.38 apart from -16.11, so the last one sits at -16.11 + 9 × 6.38 =
        // 41.31. The first six are plain (spRand 0, sprite shape0), and the last four carry a
        // shape.
        var platforms = TerrainPosicion.allPlatform.OrderBy(p => p.transform.position.x).ToList();
        Assert.Equal(10, platforms.Count);
        for (int i = 0; i < 10; i++) {
            Assert.Equal(-16.11f + 6.38f * i, platforms[i].transform.position.x, 3);
            Assert.Equal(i < 6, platforms[i].spRand == 0);
            Assert.Equal("shape" + platforms[i].spRand, platforms[i].GetComponent<SpriteRenderer>().sprite.name);
        }
        // Six layers, grouped by object name, each made of three tiles 53.31 apart.
        var layers = Engine.Live<Background>().GroupBy(b => b.gameObject.name).ToList();
        Assert.Equal(6, layers.Count);
        Assert.All(layers, l => Assert.Equal(new[] { -20f, 33.31f, 86.62f }, l.Select(b => b.transform.position.x).OrderBy(x => x)));
        Assert.Equal("0", Text("Score"));
        Assert.Equal("stand", Hero.GetChild(0).GetComponent<Animator>().GetCurrentAnimatorClipInfo(0)[0].clip.name);
        // Before Play an answer button can't be pressed, and the click changes nothing.
        Assert.False(Engine.Click("Button1"));
        Assert.False(Engine.Click("ButtonPaus"));
    }

    [Fact]
    public void PlayShowsThreeShapesOneOfThemRightAndRuns() {
        Play();
        // Substring(6) drops "Button", so for Button2 it gives 2, which means buttonTrue is 1;
        // buttonTrue counts from zero.
        Assert.Equal(3, new[] { Shape("Button1"), Shape("Button2"), Shape("Button3") }.Distinct().Count());
        Assert.Equal(Game.buttonTrue + 1, int.Parse(RightButton().Substring(6)));
        Assert.False(Shown("Play"));
        Engine.Run(1);
        Assert.Equal(2.55f, Hero.position.x, 2);
        Assert.Equal(1.02f, GeneraticTerrain.mainTaimer, 2);
        Assert.True(GameObject.Find("ButtonPaus").GetComponent<Button>().interactable);
    }

    [Fact]
    public void RightAnswerClearsThePlatformDropsAPickupAndSpeedsUp() {
        Play();
        var platform = Game.PlatformEqual();
        // A right answer turns the platform plain, places the effect and a coin at its x, and
        // raises the speeds from the base 2.5 and 0.8 by 0.2 and 0.05.
        Click(RightButton());
        Assert.Equal(0, platform.GetComponent<TerrainPosicion>().spRand);
        Assert.Equal("shape0", platform.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(platform.transform.position.x, GameObject.Find("Effect(Clone)").transform.position.x);
        Assert.Equal(platform.transform.position.x, Engine.Live<Mony>().Single().transform.position.x);
        Assert.Equal(2.7f, DiegoPos.diegoSpeed, 3);
        Assert.Equal(0.85f, DiegoPos.animSpeed, 3);
        Assert.Equal(1, Heard("right"));
        var next = Game.PlatformEqual();
        Assert.NotEqual(platform, next);
        Assert.Contains(next.GetComponent<SpriteRenderer>().sprite.name, new[] { Shape("Button1"), Shape("Button2"), Shape("Button3") });
        // The effect is still there after 0.26 s and gone by 0.32 s.
        Engine.Run(0.26f);
        Assert.True(Shown("Effect(Clone)"));
        Engine.Run(0.06f);
        Assert.False(Shown("Effect(Clone)"));
    }

    [Fact]
    public void WrongAnswerEndsTheRun() {
        Play();
        Engine.Run(1);
        Click(WrongButton());
        Assert.True(Shown("PanelResultat"));
        Assert.True(Shown("ButtonRestart"));
        Assert.False(Shown("Button1") || Shown("Button2") || Shown("Button3"));
        float x = Hero.position.x;
        // The hero's x stays exactly the same for a further second after the game over.
        Engine.Run(1);
        Assert.Equal(x, Hero.position.x);
        Assert.Equal(1, Heard("gameover"));
    }

    [Fact]
    public void LateAnswerEndsTheRunWithin5UnitsOfThePlatform() {
        Play();
        // The platform's x is taken before the run starts. The loop fails if 8 s of run time pass
        // without a game over.
        float platform = Game.PlatformEqual().transform.position.x;
        while (!Shown("PanelResultat")) {
            Assert.True(GeneraticTerrain.mainTaimer < 8);
            Engine.Step();
        }
        // CriticalPlatform looks every 0.5 s, in which the hero runs 1.25.
        Assert.InRange(platform - Hero.position.x, 3.75f, 5);
        // Two more seconds still give one gameover sound, not one per check.
        Engine.Run(2);
        Assert.Equal(1, Heard("gameover"));
    }

    [Fact]
    public void ResultsShowThePickupsTheScoreAndTheRunTime() {
        Play();
        // Runs past 60 s so that RunTime shows the minutes form; e.g. a timer of 61.3 gives "1 :
        // 1".
        PlayUntil(61);
        while (!Shown("Button1")) Engine.Step();
        Click(WrongButton());
        // One more frame passes before the panel texts are read.
        Engine.Step();
        // Both counters are at least 1, so both terms of the score formula count; 3 coins and 2
        // crystals would give 3 × 40 + 2 × 100 = 320.
        Assert.True(Mony.mony >= 1 && Mony.kristal >= 1);
        Assert.Equal("- " + Mony.mony, Text("Coins"));
        Assert.Equal("- " + Mony.kristal, Text("Crystals"));
        Assert.Equal("- " + Mony.avto, Text("Boosters"));
        Assert.Equal("- " + Mony.clock, Text("Clocks"));
        Assert.Equal("Score \n" + (40 * Mony.mony + 100 * Mony.kristal), Text("Result"));
        Assert.Equal("Time Game \n1 : " + Math.Round(GeneraticTerrain.mainTaimer - 60), Text("RunTime"));
    }

    [Fact]
    public void PauseStopsTimeAndContinueTakesTheRunOn() {
        Play();
        Click(RightButton());
        Click("ButtonPaus");
        // With the time scale at 0, the hero, the timer and the effect all stay put for 2 s; after
        // Continue, half a second is longer than the effect's lifetime.
        float x = Hero.position.x, run = GeneraticTerrain.mainTaimer;
        Engine.Run(2);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(x, Hero.position.x);
        Assert.Equal(run, GeneraticTerrain.mainTaimer);
        Assert.True(Shown("Effect(Clone)"));
        Assert.False(Shown("CanvasButtonFigure") || Shown("Button1"));
        Assert.True(Shown("CanvasPausMenu"));
        Click("Continue");
        Engine.Run(0.5f);
        Assert.False(Shown("CanvasPausMenu") || Shown("Effect(Clone)"));
        Assert.True(Hero.position.x > x && GeneraticTerrain.mainTaimer > run);
        Assert.True(GameObject.Find("Button1").GetComponent<Button>().interactable);
    }

    [Fact]
    public void RestartBuildsTheSceneAnewAndShowsTheAdOfTheCount() {
        // The game-over count is static and survives restarts, so it is set to 0 here to make the
        // ad sequence fixed: nothing on the first restart, then "1", "2", "1".
        ReclamaShow.countGameOver = 0;
        var ads = new[] { "", "1", "2", "1" };
        for (int count = 1; count <= 4; count++) {
            Play();
            Drop(Game.mony, 1);
            Engine.Run(1);
            Assert.Equal("40", Text("Score"));
            // Even counts restart from the pause menu, and odd counts from the results panel after
            // a right answer and then a wrong one. Both paths raise the count and reset score,
            // coins and speeds.
            if (count % 2 == 0) {
                Click("ButtonPaus");
                Click("Restart");
            }
            else {
                Click(RightButton());
                Click(WrongButton());
                Click("ButtonRestart");
            }
            Assert.Equal(count, ReclamaShow.countGameOver);
            // Play clears the ad log, so each pass sees only the ads of its own restart, joined
            // with commas.
            Assert.Equal(ads[count - 1], string.Join(",", Appodeal.shown));
            Assert.Equal("0", Text("Score"));
            Assert.Equal(0, Mony.mony);
            Assert.Equal(2.5f, DiegoPos.diegoSpeed);
            Assert.Equal(0.8f, DiegoPos.animSpeed);
            Assert.True(Shown("Play"));
        }
    }

    [Fact]
    public void MenuFromThePauseMenuOpensTheMainMenuWithTheCountersReset() {
        Play();
        // Coin worth 40 and one stored clock; Menu sets both static counters back to 0.
        Drop(Game.mony, 1);
        Drop(Game.clockBonus, 2);
        Engine.Run(1.5f);
        Assert.Equal(40, GeneraticTerrain.ballsNum);
        Assert.Equal(1, GeneraticTerrain.clockCount);
        Click("ButtonPaus");
        Click("Menu");
        Assert.Equal("MainMenu", SceneManager.activeScene);
        Assert.Equal(0, GeneraticTerrain.ballsNum);
        Assert.Equal(0, GeneraticTerrain.clockCount);
        Assert.True(Shown("Continue"));
    }

    [Fact]
    public void PickupsScoreStoreAFreezeOrStartTheBooster() {
        Play();
        // Pickups at 1 to 4 units ahead are reached in that order, so their sounds follow the go
        // and click of Play. Footsteps are filtered out. The score is 40 + 100 = 140.
        Drop(Game.mony, 1);
        Drop(Game.sabfir, 2);
        Drop(Game.clockBonus, 3);
        Drop(Game.bonus, 4);
        Engine.Run(1.3f);
        Assert.Equal(new[] { "go", "click", "coin", "crystal", "clock", "booster" }, AudioSource.played.Where(c => c != "foot"));
        Assert.Empty(Engine.Live<Mony>());
        Assert.Equal("140", Text("Score"));
        Assert.Equal("1", Text("Freezes"));
        Assert.True(Shown("BoosterTime"));
    }

    [Fact]
    public void BoosterRunsFastClearingPlatformsThenGivesTheButtonsBack() {
        Play();
        Click(RightButton());
        Drop(Game.bonus, 1);
        while (!Shown("BoosterTime")) Engine.Step();
        Assert.Equal("10", Text("BoosterTime"));
        Assert.False(Shown("Button1"));
        Assert.Equal(10, DiegoPos.diegoSpeed);
        Engine.Run(2);
        Assert.InRange(int.Parse(Text("BoosterTime")), 7, 8);
        var effects = new HashSet<EffectPlatform>();
        while (Shown("BoosterTime")) {
            Engine.Step();
            // HashSet.Add returns false for effects already seen, so each effect is checked once,
            // against the plain platform at exactly its x.
            foreach (var effect in Engine.Live<EffectPlatform>().Where(effects.Add)) {
                Assert.InRange(effect.transform.position.x - Hero.position.x, 0, 18);
                Assert.Equal(0, TerrainPosicion.allPlatform.Single(p => p.transform.position.x == effect.transform.position.x).spRand);
            }
        }
        Assert.InRange(effects.Count, 12, 18);
        Assert.InRange(Mony.kristal, 10, 18);
        Assert.InRange(GeneraticTerrain.mainTaimer, 9, 11);
        // The booster ends at the base speeds, not at the 2.7 raised by the earlier right answer.
        Assert.Equal(2.5f, DiegoPos.diegoSpeed);
        Assert.Equal(0.8f, DiegoPos.animSpeed);
        Assert.True(Shown("Button1") && Shown("Button2") && Shown("Button3"));
    }

    [Fact]
    public void FreezeStepsTheClockAndDropsTheSpeedOnlyWithAStoredFreeze() {
        Play();
        Click(RightButton());
        // With no freeze stored, the click spends nothing and changes neither the speed nor the
        // clock sprite.
        Click("ButtonFrozen");
        Assert.Equal("0", Text("Freezes"));
        Assert.Equal(2.7f, DiegoPos.diegoSpeed, 3);
        Assert.Equal("clock0", GameObject.Find("Time").GetComponent<SpriteRenderer>().sprite.name);
        Drop(Game.clockBonus, 1);
        Engine.Run(0.5f);
        // A stored freeze brings the speed from 2.7 down to 2.5, and the button then refuses
        // clicks.
        Click("ButtonFrozen");
        Assert.Equal("0", Text("Freezes"));
        Assert.Equal(2.5f, DiegoPos.diegoSpeed);
        Assert.False(Engine.Click("ButtonFrozen"));
        Engine.Run(1.5f);
        // The clock sprite steps through clock1 to clock8, one step every 3 s, then shows clock0
        // again and the button works once more.
        for (int i = 1; i < 9; i++) {
            Engine.Run(3);
            Assert.Equal("clock" + i, GameObject.Find("Time").GetComponent<SpriteRenderer>().sprite.name);
        }
        Engine.Run(3);
        Assert.Equal("clock0", GameObject.Find("Time").GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(GameObject.Find("ButtonFrozen").GetComponent<Button>().interactable);
    }

    [Fact]
    public void PlatformsAndBackgroundMoveAheadAsTheHeroPasses() {
        Open("Scene_1");
        Engine.Run(1);
        Assert.All(Engine.Live<Background>(), b => Assert.Contains(b.transform.position.x, new[] { -20f, 33.31f, 86.62f }));
        var first = TerrainPosicion.allPlatform.OrderBy(p => p.transform.position.x).First();
        // Before Play the background tiles stay where they started; this tile moves to -20.1 in
        // the first second of running.
        var tile = Engine.Live<Background>().First(b => b.gameObject.name == "Backgraund(Clone)" && b.transform.position.x == -20);
        Click("Play");
        Engine.Run(1);
        Assert.Equal(-20.1f, tile.transform.position.x, 2);
        PlayUntil(1.4f);
        // The first platform has moved from -16.11 by 10 × 6.38 = 63.8 to the far end of the
        // strip, and it now carries a shape.
        Assert.Equal(47.69f, first.transform.position.x, 3);
        Assert.InRange(first.spRand, 1, 20);
        Assert.Equal("shape" + first.spRand, first.GetComponent<SpriteRenderer>().sprite.name);
        // The tile may fall at most 53.31 behind the hero before it jumps three tiles ahead, by 3
        // × 53.31 = 159.93, to about 139.8.
        PlayUntil(20, () => Assert.True(Hero.position.x - tile.transform.position.x <= 53.31f || tile.transform.position.x > 100));
        Assert.InRange(tile.transform.position.x, 100, 140);
    }

    [Fact]
    public void AnswerButtonsBobTogetherThenTheMiddleOneAgainstTheOthers() {
        Play();
        var buttons = new[] { Game.button1.transform, Game.button2.transform, Game.button3.transform };
        // The buttons stay at y 0 until about 15 s. Until about 30 s they move together between -2
        // and 2; low and high start at 0.
        PlayUntil(14.9f, () => Assert.All(buttons, b => Assert.Equal(0, b.position.y)));
        float low = 0, high = 0;
        PlayUntil(29.9f, () => {
            Assert.All(buttons, b => Assert.Equal(buttons[0].position.y, b.position.y));
            low = Math.Min(low, buttons[0].position.y);
            high = Math.Max(high, buttons[0].position.y);
        });
        Assert.Equal(-2, low);
        Assert.Equal(2, high);
        Assert.Equal(0, GameObject.Find("Wheel").transform.rotation.eulerAngles.z);
        // By 36 s the middle button has split from the outer two, and the wheel reads between 320
        // and 335 degrees.
        PlayUntil(36);
        Assert.Equal(buttons[0].position.y, buttons[2].position.y);
        Assert.NotEqual(buttons[0].position.y, buttons[1].position.y);
        Assert.InRange(GameObject.Find("Wheel").transform.rotation.eulerAngles.z, 320, 335);
    }

    [Fact]
    public void FootstepsSoundOnlyWhileTheHeroRuns() {
        Open("Scene_1");
        // No footsteps before Play; after it, 2 s of running gives 4 footstep sounds and the run
        // clip.
        Engine.Run(2);
        Assert.Equal(0, Heard("foot"));
        Click("Play");
        Engine.Run(2);
        Assert.Equal(4, Heard("foot"));
        Assert.Equal("run", Hero.GetChild(0).GetComponent<Animator>().GetCurrentAnimatorClipInfo(0)[0].clip.name);
    }
}
