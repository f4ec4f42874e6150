// Stand-in for Unity's UI (not Unity's code): buttons, images and texts, drawn nowhere.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {

    public class Button : Behaviour {
        public bool interactable = true;
        // What a click calls; Engine.Click clicks.
        public readonly List<Action> onClick = new List<Action>();
    }

    public class Image : Behaviour {
        public Sprite sprite;
    }

    public class Text : Behaviour {
        public string text = "";
    }
}
