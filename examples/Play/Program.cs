/*
 * Drives the game from standard input. It registers the scenes, opens MainMenu, runs one frame and
 * prints, then reads commands until input ends or the game calls Application.Quit. A click gets a
 * frame of its own through Engine.Click, and a wait runs whole frames through Engine.Run. Print
 * then reports the running scene and clears the recorded sounds and ads, so each report shows only
 * what is new.
 */
using System;
using System.Globalization;
using System.Linq;
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part: loads MainMenu, runs the frames and takes the player's clicks, one command a
// line ("click NAME", "wait SECONDS"), printing the screen as text after each.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
// Must come before Open, which builds a scene by looking up its registered name.
Scenes.Register();
Engine.Open("MainMenu");
// Starts the new scripts before the first report.
Engine.Step();
Print();
string line;
while (!Application.quitCalled && (line = Console.ReadLine()) != null) {
    // The limit of two keeps a name with spaces whole, so "click Main Camera" gives the name "Main
    // Camera".
    var words = line.Trim().Split(' ', 2);
    if (words[0] == "click" && words.Length == 2) {
        if (!Engine.Click(words[1])) Console.WriteLine("no button to press: " + words[1]);
    }
    else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], out var seconds)) {
        // The number parses with the invariant culture set above. Run rounds seconds / 0.02 to a
        // frame count, so "wait 1" is 50 frames and "wait 0.01" rounds 0.5 to even, which is 0
        // frames.
        Engine.Run(seconds);
    }
    else {
        Console.WriteLine("commands: click NAME, wait SECONDS");
        // Skips the report, since nothing ran.
        continue;
    }
    Print();
}
// Input that simply ends prints nothing here.
if (Application.quitCalled) Console.WriteLine("quit");

static void Print() {
    Console.WriteLine($"== {SceneManager.activeScene}, time {Time.time:0.00}");
    // Find only sees active objects of the running scene, so the run lines appear in Scene_1 only.
    var hero = GameObject.Find("Di");
    if (hero != null) {
        float x = hero.transform.position.x;
        var ahead = TerrainPosicion.allPlatform.Where(p => p.spRand != 0 && p.transform.position.x > x).OrderBy(p => p.transform.position.x);
        Console.WriteLine($"run time {GeneraticTerrain.mainTaimer:0.00}, hero x {x:0.00}; platforms ahead: " + string.Join(", ", ahead.Select(p => $"{p.GetComponent<SpriteRenderer>().sprite.name} at {p.transform.position.x:0.00}")));
        // Instantiate names copies with "(Clone)", so only copies of the Backgraund layer are
        // listed, not the other layers.
        var back = Engine.Live<Background>().Where(b => b.gameObject.name == "Backgraund(Clone)").Select(b => $"{b.transform.position.x:0.00}");
        // C# % keeps the sign, so 370 prints 10 and -30 stays -30.
        Console.WriteLine($"back tiles at {string.Join(", ", back)}; wheel at {GameObject.Find("Wheel").transform.rotation.eulerAngles.z % 360:0} degrees; {GameObject.Find("Time").GetComponent<SpriteRenderer>().sprite.name}");
    }
    // Buttons that carry a ButtonImage are printed one per line, and all the others on a single
    // line.
    var buttons = Engine.Live<Button>().ToLookup(b => b.GetComponent<ButtonImage>() != null);
    foreach (var answer in buttons[true]) {
        Console.WriteLine($"{answer.gameObject.name}: {answer.GetComponent<Image>().sprite?.name ?? "blank"} at y {answer.transform.position.y:0.00}, {(answer.interactable ? "pressable" : "locked")}");
    }
    Console.WriteLine("buttons: " + string.Join(", ", buttons[false].Select(b => b.gameObject.name + (b.interactable ? "" : " (locked)"))));
    // Newlines are flattened so each text stays on its line.
    var texts = Engine.Live<Text>().Select(t => t.gameObject.name + ": " + t.text.Replace("\n", " ")).ToList();
    if (texts.Count > 0) Console.WriteLine(string.Join("; ", texts));
    if (AudioSource.played.Count > 0) Console.WriteLine("sounds: " + string.Join(", ", AudioSource.played));
    if (Appodeal.shown.Count > 0) Console.WriteLine("ads: " + string.Join(", ", Appodeal.shown));
    AudioSource.played.Clear();
    Appodeal.shown.Clear();
}
