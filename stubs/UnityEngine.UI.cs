// Stand-in for the Unity engine's UI module (UnityEngine.UI) and its SceneManagement namespace:
// only the members that src/ and the start call. Nothing is drawn.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }

    public class RawImage : Behaviour { }

    public class Button : Behaviour
    {
        public bool interactable = true;
        /// <summary>What a tap runs: Unity's On Click list.</summary>
        public Action onClick;
    }
}

namespace UnityEngine.SceneManagement { }
