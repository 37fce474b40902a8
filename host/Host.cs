// Plays Unity's part for the game's scripts: it opens scenes, presses buttons, holds keys, touches the
// screen and runs frames of 1/60 s through the stand-in's loop, and shows the screen as text.
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public const float Frame = 1f / 60f;
    static bool loaded;

    static Host()
    {
        Scenes.Register();
        Engine.sceneLoaded += name => loaded = true;
    }

    /// <summary>
    /// Opens a scene with no key held and no touch, and runs its first frame.
    /// </summary>
    public static void Open(string scene)
    {
        Input.SetKey(KeyCode.Space, false);
        Input.SetTouches();
        Engine.LoadScene(scene);
        Step();
    }

    /// <summary>
    /// Runs a frame; where it loads a scene, one more, so that the new scene has started.
    /// </summary>
    public static void Step()
    {
        loaded = false;
        Engine.RunFrame(Frame);
        if (loaded)
        {
            Engine.RunFrame(Frame);
        }
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Frame); i++)
        {
            Step();
        }
    }

    /// <summary>
    /// As in Unity, a button takes a press only when it is interactable and its Image is enabled.
    /// Returns why it can't be pressed, or null once it is.
    /// </summary>
    public static string Click(string name)
    {
        Button button = GameObject.Find(name)?.GetComponent<Button>();
        if (button == null)
        {
            return "no button " + name;
        }
        if (!button.interactable || !button.GetComponent<Image>().enabled)
        {
            return name + " can't be pressed";
        }
        button.onClick.Invoke();
        Step();
        return null;
    }

    public static void Hold(bool held)
    {
        Input.SetKey(KeyCode.Space, held);
    }

    /// <summary>
    /// A right mouse click for one frame.
    /// </summary>
    public static void Laser()
    {
        Input.SetKey(KeyCode.Mouse1, true);
        Step();
        Input.SetKey(KeyCode.Mouse1, false);
    }

    /// <summary>
    /// A quick rightward touch: it begins, and on the next frame ends a quarter of the screen's
    /// width to the right.
    /// </summary>
    public static void Swipe()
    {
        Vector2 start = new Vector2(Screen.width / 4f, Screen.height / 2f);
        Input.SetTouches(new Touch { phase = TouchPhase.Began, position = start });
        Step();
        Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = new Vector2(start.x + Screen.width / 4f, start.y) });
        Step();
        Input.SetTouches();
    }

    /// <summary>
    /// A line for each active object: its name, position and the visible state of its components;
    /// then the labels drawn by OnGUI in the last frame.
    /// </summary>
    public static string Show()
    {
        StringBuilder screen = new StringBuilder();
        foreach (GameObject gameObject in Engine.sceneObjects)
        {
            if (gameObject.activeSelf)
            {
                screen.AppendFormat("{0} ({1:0}, {2:0})", gameObject.name, gameObject.transform.position.x, gameObject.transform.position.y);
                foreach (Component component in gameObject.GetComponents<Component>())
                {
                    screen.Append(Describe(component));
                }
                screen.AppendLine();
            }
        }
        GUI.labels.ForEach(label => screen.AppendLine("label: " + label));
        return screen.ToString();
    }

    static string Describe(Component component)
    {
        switch (component)
        {
            case Text text:
                return " | Text \"" + text.text + "\"" + (text.enabled ? "" : " off");
            case Image image:
                return " | Image " + OnOff(image.enabled) + " " + image.sprite?.name + " " + image.color;
            case SpriteRenderer renderer:
                return " | SpriteRenderer " + OnOff(renderer.enabled) + " " + renderer.sprite?.name + " " + renderer.color;
            case Slider slider:
                return " | Slider " + slider.value;
            case Button button:
                return " | Button " + (button.interactable ? "interactable" : "not interactable");
            case Animator animator:
                return " | Animator " + OnOff(animator.enabled);
            case Canvas canvas:
                return " | Canvas " + OnOff(canvas.enabled);
            case LineRenderer line:
                return " | LineRenderer " + OnOff(line.enabled);
            default:
                return "";
        }
    }

    static string OnOff(bool enabled)
    {
        return enabled ? "on" : "off";
    }
}
