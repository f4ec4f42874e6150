// Stand-in for the Unity engine's player loop (not Unity's code): frames, messages, coroutines,
// box contacts, animation, clicks and scene loads, driven by the host program.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine {

    public static class Engine {
        public const float Frame = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> doomed = new HashSet<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        internal static int frame;

        // An object outside the running scene, to be copied by Instantiate.
        public static GameObject Prefab(string name) {
            var prefab = new GameObject(name);
            objects.Remove(prefab);
            return prefab;
        }

        // The enabled components of type T on the active objects of the running scene.
        public static List<T> Live<T>() where T : Behaviour {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).Where(b => b.enabled).ToList();
        }

        // Drops the running scene and builds the named one.
        public static void Open(string scene) {
            objects.Clear();
            doomed.Clear();
            routines.Clear();
            touching.Clear();
            SceneManager.Build(scene);
        }

        // One frame of 0.02 s: Start for new scripts, the input (such as a click), FixedUpdate and
        // contacts while time runs, Update, coroutines and animation; then destroyed objects go
        // and a pending scene loads. True when a scene was loaded.
        public static bool Step(Action input = null) {
            frame++;
            Time.deltaTime = Frame * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> fresh;
            while ((fresh = Live<MonoBehaviour>().Where(b => !b.started).ToList()).Count > 0) {
                foreach (var script in fresh) {
                    script.started = true;
                    script.Receive("Start");
                }
            }
            input?.Invoke();
            if (Time.timeScale > 0) {
                Send("FixedUpdate");
                Collide();
            }
            Send("Update");
            foreach (var routine in routines.ToList()) {
                if (routines.Contains(routine) && routine.Ready && !routine.Next()) routines.Remove(routine);
            }
            foreach (var animator in Live<Animator>()) animator.Advance();
            objects.RemoveAll(doomed.Contains);
            routines.RemoveAll(r => doomed.Contains(r.owner.gameObject));
            doomed.Clear();
            if (SceneManager.pending == null) return false;
            Open(SceneManager.pending);
            return true;
        }

        public static void Run(float seconds) {
            for (int i = 0; i < Math.Round(seconds / Frame); i++) Step();
        }

        // Clicks the active button of that name, if it is enabled and interactable, in a frame of
        // its own; a scene that the click loads gets its first frame too, as the player sees it.
        public static bool Click(string name) {
            var button = GameObject.Find(name)?.GetComponent<Button>();
            if (button == null || !button.enabled || !button.interactable) return false;
            if (Step(() => button.onClick.ForEach(call => call()))) Step();
            return true;
        }

        // Only to enabled scripts on active objects, which an earlier script may have changed.
        static void Send(string message) {
            foreach (var script in Live<MonoBehaviour>().Where(b => b.started)) {
                if (script.enabled && script.gameObject.activeInHierarchy) script.Receive(message);
            }
        }

        // OnCollisionEnter2D to both objects of each pair of boxes that newly overlap.
        static void Collide() {
            var boxes = Live<BoxCollider2D>();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++) {
                for (int j = i + 1; j < boxes.Count; j++) {
                    var a = boxes[i];
                    var b = boxes[j];
                    Vector3 p = a.transform.position, q = b.transform.position;
                    if (Math.Abs(p.x - q.x) * 2 >= a.size.x + b.size.x || Math.Abs(p.y - q.y) * 2 >= a.size.y + b.size.y) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
                    b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
                }
            }
            touching = now;
        }
    }
}

namespace UnityEngine.SceneManagement {

    // The scenes, each registered by name with the function that builds its objects.
    public static class SceneManager {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pending;
        public static string activeScene { get; private set; }

        public static void Register(string name, Action build) {
            scenes[name] = build;
        }

        internal static void Build(string name) {
            pending = null;
            activeScene = name;
            scenes[name]();
        }
    }
}
