// A stand-in for Unity's components, UI, input, GUI, scene loading and adverts: only the members
// that the game's scripts, the host and the tests call. The art is missing: a Sprite is a blank
// placeholder with a name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class LineRenderer : Renderer
    {
        public readonly Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }
    }

    public class ParticleSystem : Component
    {
        public Color startColor = new Color(1, 1, 1);
        float shapeRadius = 1f;

        public ShapeModule shape
        {
            get { return new ShapeModule(this); }
        }

        /// <summary>
        /// A handle on the system's shape: setting it sets the system's own.
        /// </summary>
        public struct ShapeModule
        {
            readonly ParticleSystem system;

            internal ShapeModule(ParticleSystem system)
            {
                this.system = system;
            }

            public float radius
            {
                get { return system.shapeRadius; }
                set { system.shapeRadius = value; }
            }
        }
    }

    public class Animator : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
    }

    /// <summary>
    /// A circle of this radius, times its object's x scale, around the object's position.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
    }

    public enum TextAnchor
    {
        UpperLeft
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>
        /// The texts of the labels drawn by OnGUI in the last frame, for the host to show.
        /// </summary>
        public static readonly List<string> labels = new List<string>();

        public static void Label(Rect position, string text, GUIStyle style)
        {
            labels.Add(text);
        }
    }

    /// <summary>
    /// A mouse button counts as a key, as in Unity.
    /// </summary>
    public enum KeyCode
    {
        Space,
        Mouse1
    }

    public enum TouchPhase
    {
        Began,
        Ended
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>
    /// The host holds keys and places touches; a key is down in the first frame that it is held.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static Touch[] touches = new Touch[0];

        public static bool anyKey
        {
            get { return held.Count > 0; }
        }

        public static bool anyKeyDown
        {
            get { return down.Count > 0; }
        }

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed)
            {
                held.Add(key);
            }
            else
            {
                held.Remove(key);
            }
        }

        public static void SetTouches(params Touch[] current)
        {
            touches = current;
        }

        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(held.Except(heldBefore));
            heldBefore.Clear();
            heldBefore.UnionWith(held);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1);
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> calls = new List<Action>();

            public void AddListener(Action call)
            {
                calls.Add(call);
            }

            public void Invoke()
            {
                calls.ForEach(call => call());
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The switch happens at the end of the frame, as in Unity.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.requestedScene = sceneName;
        }
    }
}

namespace UnityEngine.Advertisements
{
    /// <summary>
    /// An ad service is not rebuilt: a placeholder video is always ready, and showing it prints a
    /// line that names the placement.
    /// </summary>
    public static class Advertisement
    {
        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId)
        {
            Console.WriteLine("advert: placeholder video for placement " + placementId);
        }
    }
}
