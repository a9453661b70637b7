// The host's part that Unity would play: it starts the menu, runs frames and passes on the
// player's presses, read as commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class host
{
    public static void start(string prefs_file)
    {
        if (prefs_file != null) PlayerPrefs.UseFile(prefs_file);
        Engine.Reset();
        Application.QuitRequested = false;
        SceneManager.Register("menu", scenes.build_menu);
        SceneManager.Register("1", scenes.build_game);
        SceneManager.LoadScene("menu");
        Engine.Frame();
        Engine.Run(0.1f);
    }

    // One command a line; each but wait and print is followed by one frame:
    //   press <object> <method> [argument]  a button's OnClick on that object's scripts; the
    //                                       argument is a number, a text, or an object's name
    //   wait <seconds>                      frames go by
    //   slider <object> <value>             moves a slider
    //   look <x> <y>                        turns the look by the axes, for one frame
    //   key <key> down|up                   holds or releases a key
    //   print                               the active objects, their tags and label texts
    public static void run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        switch (w[0])
        {
            case "press": press(w[1], w[2], string.Join(" ", w.Skip(3))); break;
            case "wait": Engine.Run(number(w[1])); return;
            case "slider": find(w[1]).GetComponent<Slider>().value = number(w[2]); break;
            case "key": Input.SetKey(Enum.Parse<KeyCode>(w[1]), w[2] == "down"); break;
            case "print":
                foreach (GameObject o in Engine.Scene.Where(o => o.transform.parent == null)) print(o.transform, "");
                return;
            case "look":
                Input.SetAxis("Mouse X", number(w[1]));
                Input.SetAxis("Mouse Y", number(w[2]));
                Engine.Frame();
                Input.SetAxis("Mouse X", 0f);
                Input.SetAxis("Mouse Y", 0f);
                return;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        Engine.Frame();
    }

    static void press(string target, string method, string argument)
    {
        GameObject o = find(target);
        foreach (MonoBehaviour script in o.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = Engine.Method(script.GetType(), method);
            if (m == null) continue;
            ParameterInfo[] p = m.GetParameters();
            Engine.Invoke(script, m, p.Length == 0 ? null : argument_as(p[0].ParameterType, argument));
        }
    }

    // As a UI Button's OnClick passes it: a number, a text, or an object or one of its components.
    static object argument_as(Type type, string argument)
    {
        if (type == typeof(int)) return int.Parse(argument);
        if (type == typeof(float)) return number(argument);
        if (type == typeof(string)) return argument;
        return type == typeof(GameObject) ? find(argument) : find(argument).GetComponent(type);
    }

    static GameObject find(string name) => GameObject.Find(name) ?? throw new ArgumentException(name + " is not on the screen");

    static float number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static void print(Transform t, string indent)
    {
        if (!t.gameObject.activeSelf) return;
        Text label = t.GetComponent<Text>();
        Console.WriteLine(indent + t.name + (t.tag == "Untagged" ? "" : " [" + t.tag + "]") + (label != null ? ": " + label.text : ""));
        foreach (Transform child in t) print(child, indent + "  ");
    }
}
