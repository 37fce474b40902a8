using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What a player sees of the current scene.
/// </summary>
static class Seen
{
    public static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static string Text(string name)
    {
        return Get<Text>(name).text;
    }

    public static List<GameObject> Tagged(string tag)
    {
        return Engine.sceneObjects.Where(o => o.tag == tag).ToList();
    }
}
