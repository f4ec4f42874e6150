using System;
using System.Globalization;
using System.Linq;
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part: loads MainMenu, runs the frames and takes the player's clicks, one command a
// line ("click NAME", "wait SECONDS"), printing the screen as text after each.
Scenes.Register();
Engine.Open("MainMenu");
Engine.Step();
Print();
string line;
while (!Application.quitCalled && (line = Console.ReadLine()) != null) {
    var words = line.Trim().Split(' ', 2);
    if (words[0] == "click" && words.Length == 2) {
        if (!Engine.Click(words[1])) Console.WriteLine("no button to press: " + words[1]);
    }
    else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) {
        Engine.Run(seconds);
    }
    else {
        Console.WriteLine("commands: click NAME, wait SECONDS");
        continue;
    }
    Print();
}
if (Application.quitCalled) Console.WriteLine("quit");

static void Print() {
    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "== {0}, time {1:0.00}", SceneManager.activeScene, Time.time));
    var hero = GameObject.Find("Di");
    if (hero != null) {
        float x = hero.transform.position.x;
        var ahead = TerrainPosicion.allPlatform.Where(p => p.spRand != 0 && p.transform.position.x > x).OrderBy(p => p.transform.position.x);
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "run time {0:0.00}, hero x {1:0.00}; platforms ahead: {2}", GeneraticTerrain.mainTaimer, x,
            string.Join(", ", ahead.Select(p => string.Format(CultureInfo.InvariantCulture, "{0} at {1:0.00}", p.GetComponent<SpriteRenderer>().sprite.name, p.transform.position.x)))));
    }
    foreach (var answer in Engine.Live<ButtonImage>()) {
        Console.WriteLine(answer.gameObject.name + ": " + (answer.img.sprite?.name ?? "blank") + (answer.GetComponent<Button>().interactable ? ", pressable" : ", locked"));
    }
    var texts = Engine.Live<Text>().Select(t => t.gameObject.name + ": " + t.text.Replace("\n", " ")).ToList();
    if (texts.Count > 0) Console.WriteLine(string.Join("; ", texts));
    if (AudioSource.played.Count > 0) Console.WriteLine("sounds: " + string.Join(", ", AudioSource.played));
    if (Appodeal.shown.Count > 0) Console.WriteLine("ads: " + string.Join(", ", Appodeal.shown));
    AudioSource.played.Clear();
    Appodeal.shown.Clear();
}
