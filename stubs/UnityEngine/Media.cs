// Stand-in for the Unity engine (not Unity's code): sprites, sound, animation, colliders and the application.
// There is no renderer and no audio device: sprites are only named, and played clips are recorded.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine {

    public class Sprite : Object {
    }

    public class SpriteRenderer : Behaviour {
        public Sprite sprite;
    }

    public class AudioClip : Object {
    }

    public static class AudioSource {
        // The names of the clips played, oldest first.
        public static readonly List<string> played = new List<string>();

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) {
            played.Add(clip.name);
        }
    }

    public enum WrapMode { Once = 1, Loop = 2 }

    public class AnimationEvent {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object {
        public float length = 1;
        public WrapMode wrapMode = WrapMode.Loop;
        public readonly List<AnimationEvent> events = new List<AnimationEvent>();
    }

    public struct AnimatorClipInfo {
        public AnimationClip clip;
    }

    // Plays clip, or the clip of a bool parameter while that parameter is set, at speed, calling
    // the clip's events by function name on this object's scripts.
    public class Animator : Behaviour {
        public float speed = 1;
        public AnimationClip clip;
        public readonly Dictionary<string, AnimationClip> clipsOnBool = new Dictionary<string, AnimationClip>();
        readonly HashSet<string> set = new HashSet<string>();
        AnimationClip playing;
        float time;

        public void SetBool(string name, bool value) {
            if (value) set.Add(name);
            else set.Remove(name);
        }

        AnimationClip Current() {
            return clipsOnBool.Where(p => set.Contains(p.Key)).Select(p => p.Value).FirstOrDefault() ?? clip;
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layer) {
            var current = Current();
            return current == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = current } };
        }

        internal void Advance() {
            var current = Current();
            if (current != playing) {
                playing = current;
                time = 0;
            }
            if (current == null) return;
            float from = time;
            time += Time.deltaTime * speed;
            CallEvents(from, time);
            if (time >= current.length) {
                if (current.wrapMode == WrapMode.Once) time = current.length;
                else {
                    time -= current.length;
                    CallEvents(-1, time);
                }
            }
        }

        void CallEvents(float from, float to) {
            foreach (var e in playing.events.Where(e => e.time > from && e.time <= to).ToList()) gameObject.SendMessage(e.functionName);
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public class Collision2D {
    }

    // An axis-aligned box of size centred on the object; there is no gravity.
    public class BoxCollider2D : Behaviour {
        public Vector2 size = new Vector2(1, 1);
    }

    public static class Application {
        // Set by Quit, for the host to end the program.
        public static bool quitCalled { get; private set; }

        // The scene loads at the end of the frame.
        public static void LoadLevel(string name) {
            SceneManager.pending = name;
        }

        public static void Quit() {
            quitCalled = true;
        }
    }
}
