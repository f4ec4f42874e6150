// Stand-in for the Unity engine (not Unity's code): the objects, components and scripts that the game uses.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    public class Object {
        public string name;

        // A copy of the object with copies of its components and their field values, in the running scene.
        public static Object Instantiate(Object original) {
            var source = (GameObject)original;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.SetActive(source.activeSelf);
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            foreach (var component in source.components.Where(c => !(c is Transform))) copy.Attach(component.Copy());
            return copy;
        }

        // The object goes at the end of the frame, and its coroutines with it.
        public static void Destroy(Object obj) {
            if (obj is GameObject gameObject) Engine.doomed.Add(gameObject);
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new() {
            return (T)Attach(new T());
        }

        internal Component Attach(Component component) {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        // An active object of the running scene.
        public static GameObject Find(string name) {
            return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
        }

        // Calls the method of that name on each script of the object.
        public void SendMessage(string methodName, object value = null) {
            foreach (var script in components.OfType<MonoBehaviour>().ToList()) script.Receive(methodName, value);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        internal Component Copy() {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;

        // Calls this script's method of that name, private ones too, where it has one.
        internal void Receive(string message, object value = null) {
            var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            var arguments = method.GetParameters().Length == 0 ? null : new[] { value };
            method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        // Runs the routine at once up to its first yield; the engine resumes it in later frames.
        public void StartCoroutine(IEnumerator routine) {
            var running = new Routine { owner = this, routine = routine };
            if (running.Next()) Engine.routines.Add(running);
        }

        public void StopCoroutine(IEnumerator routine) {
            Engine.routines.RemoveAll(r => r.routine == routine);
        }
    }

    class Routine {
        public MonoBehaviour owner;
        public IEnumerator routine;
        int frame;
        float until;

        // yield null waits for the next frame, WaitForSeconds for that much scaled time.
        public bool Ready => Engine.frame > frame && Time.time >= until - 0.0001f;

        public bool Next() {
            if (!routine.MoveNext()) return false;
            frame = Engine.frame;
            until = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            return true;
        }
    }

    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Transform parent {
            get { return parentTransform; }
            set {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) {
            return children[index];
        }
    }
}
