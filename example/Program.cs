// The example host: it does the engine's part for the scripts in src/ on the stand-in in stubs/.
// It opens the menu, then reads one command a line from stdin and plays it out in frames.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    private const string Usage = "commands: call METHOD | hold KEY | release KEY | press KEY | mouse X Y | click | wait SECONDS | look";

    public static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        bool quit = false;
        Application.quitting += () => quit = true;
        Scenes.Open(0);
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Play(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) ? Status() : Usage);
        }
    }

    /// <summary>
    /// Carries out one command; false when the command is not understood, and nothing happens.
    /// </summary>
    private static bool Play(string[] words)
    {
        string verb = words.FirstOrDefault();
        KeyCode key = default;
        bool hasKey = words.Length == 2 && words[1].All(char.IsLetter) && Enum.TryParse(words[1], true, out key);
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
        bool numeric = numbers.Length > 0 && !numbers.Any(float.IsNaN);
        if (verb == "call" && words.Length == 2)
        {
            Call(words[1]);
        }
        else if (verb == "hold" && hasKey)
        {
            Input.Hold(key);
        }
        else if (verb == "release" && hasKey)
        {
            Input.Release(key);
        }
        else if (verb == "press" && hasKey)
        {
            Input.Press(key);
        }
        else if (verb == "mouse" && numeric && numbers.Length == 2)
        {
            Input.mousePosition = new Vector3(numbers[0], numbers[1], 0);
        }
        else if (verb == "click" && words.Length == 1)
        {
            Input.Click();
        }
        else if (verb == "wait" && numeric && numbers.Length == 1 && numbers[0] >= 0)
        {
            Engine.Run(numbers[0]);
            return true;
        }
        else if (verb != "look" || words.Length != 1)
        {
            return false;
        }
        Engine.Step();
        if (verb == "look")
        {
            foreach (GameObject obj in Engine.Objects.Where(o => o.activeInHierarchy))
            {
                Console.WriteLine($"  {obj.name} [{obj.tag}] {(Vector2)obj.transform.position} {obj.GetComponent<TextMeshProUGUI>()?.text}".TrimEnd());
            }
        }
        return true;
    }

    /// <summary>
    /// Does what a UI button wired to the method does: calls it on each live component that
    /// declares it.
    /// </summary>
    private static void Call(string method)
    {
        foreach (Component component in Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Component>()).ToList())
        {
            component.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes)?.Invoke(component, null);
        }
    }

    private static string Status()
    {
        string status = $"t={Time.time:F2} scene={SceneManager.GetActiveScene().buildIndex}";
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        GameObject hud = Engine.Objects.FirstOrDefault(o => o.name == "HealthBar");
        Boss boss = GameObject.FindGameObjectWithTag("Boss")?.GetComponent<Boss>();
        if (player != null)
        {
            status += $" player={(Vector2)player.transform.position} health={hud.GetComponent<Slider>().value}";
        }
        return boss != null ? status + $" boss={boss.hp}" : status;
    }
}
