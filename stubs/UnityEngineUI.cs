// Stand-in for Unity's UI package (UnityEngine.UI), which no machine here has: not Unity. Plain
// components holding what the game's scripts read and write; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public bool raycastTarget = true;

        /// <summary>Sizes the image to its sprite; there is no size to keep here.</summary>
        public void SetNativeSize() { }
    }

    public class Text : Component
    {
        public string text = "";
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Button : Component
    {
        public bool interactable = true;

        /// <summary>What a tap on the button runs, wired by the host as the scene would.</summary>
        public readonly List<Action> onClick = new List<Action>();
    }
}
