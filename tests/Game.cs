// What the tests share: a fresh level as the example builds it, lookups by name, and placing the
// player and the cursor as a person at the keyboard and mouse would.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    /// <summary>
    /// Builds the level of scene 1; its scripts start on the next frame.
    /// </summary>
    public static void Level()
    {
        Scenes.Open(1);
    }

    public static GameObject Find(string name)
    {
        return Engine.Objects.FirstOrDefault(o => o.name == name);
    }

    public static T Find<T>(string name) where T : Component
    {
        return Find(name).GetComponent<T>();
    }

    public static int Count(string name)
    {
        return Engine.Objects.Count(o => o.name == name && o.activeInHierarchy);
    }

    public static float Health
    {
        get { return Find<Slider>("HealthBar").value; }
    }

    /// <summary>
    /// Puts the player at (x, y) and the cursor on the world point (x, y) + aim, then runs a frame
    /// so that the camera and the pivot follow.
    /// </summary>
    public static void Stand(float x, float y, float aimX, float aimY)
    {
        Find("Player").transform.position = new Vector3(x, y, 0);
        Input.mousePosition = new Vector3(400 + aimX * 60, 300 + aimY * 60, 0);
        Engine.Step();
    }

    /// <summary>
    /// Stands at (x, y) aiming one unit along (aimX, aimY) and presses E.
    /// </summary>
    public static void Use(float x, float y, float aimX, float aimY)
    {
        Stand(x, y, aimX, aimY);
        Input.Press(KeyCode.E);
        Engine.Step();
    }
}
