// Plays the engine's part around the scene: runs frames and reads the player's input as typed
// commands, one a line, then prints the texts that changed (name: text), the music played and
// where the pushers stand, as a screen and speakers would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    private static readonly Dictionary<object, string> s_shown = new Dictionary<object, string>();

    public static void Main(string[] p_args)
    {
        Scene.Build(p_args.Contains("--multiplayer"));
        Execute("wait 0.1");
        Report();
        string a_line;
        while ((a_line = Console.ReadLine()) != null)
        {
            if (a_line.Split('#')[0].Trim().Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + a_line.Trim());
            try
            {
                Execute(a_line);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }
            Report();
        }
    }

    /// <summary>
    /// Runs one command: click, set, touch, key or wait.
    /// </summary>
    public static void Execute(string p_line)
    {
        string[] a_words = Regex.Matches(p_line.Split('#')[0], "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
        switch (a_words[0])
        {
            case "click":
                Click(Find(a_words[1]), a_words[2], a_words.Length > 3 ? a_words[3] : null);
                break;
            case "set":
                GameObject a_control = Find(a_words[1]);
                if (a_control.GetComponent<Slider>() != null)
                {
                    a_control.GetComponent<Slider>().value = Number(a_words[2]);
                }
                else
                {
                    a_control.GetComponent<Dropdown>().value = (int)Number(a_words[2]);
                }
                break;
            case "touch":
                Find("SimpleTouch Joystick").GetComponent<SimpleTouchController>().Touch(new Vector2(Number(a_words[1]), Number(a_words[2])));
                break;
            case "key":
                Input.Hold(Enum.Parse<KeyCode>(a_words[1]), a_words[2] == "down");
                break;
            case "wait":
                Engine.Run(Number(a_words[1]));
                break;
            default:
                throw new ArgumentException("unknown command " + a_words[0]);
        }
        Engine.EndFrame();
    }

    private static float Number(string p_word)
    {
        return float.Parse(p_word, CultureInfo.InvariantCulture);
    }

    private static GameObject Find(string p_name)
    {
        return GameObject.Find(p_name) ?? throw new ArgumentException("no active object " + p_name);
    }

    /// <summary>
    /// A tap: the public method of that name on one of the object's components; a number argument
    /// takes the parameter's type, a word names the object whose component is passed.
    /// </summary>
    private static void Click(GameObject p_object, string p_method, string p_argument)
    {
        foreach (MonoBehaviour a_component in p_object.GetComponents<MonoBehaviour>())
        {
            foreach (MethodInfo a_method in a_component.GetType().GetMethods().Where(m => m.Name == p_method && m.GetParameters().Length == (p_argument == null ? 0 : 1)))
            {
                Type a_type = p_argument == null ? null : a_method.GetParameters()[0].ParameterType;
                bool a_isNumber = float.TryParse(p_argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float a_number);
                if (a_type != null && a_isNumber != (a_type.IsPrimitive || a_type.IsEnum))
                {
                    continue;
                }
                object a_value = a_type == null ? null : a_type.IsEnum ? Enum.ToObject(a_type, (int)a_number)
                    : a_isNumber ? Convert.ChangeType(a_number, a_type) : Find(p_argument).GetComponent(a_type);
                a_method.Invoke(a_component, BindingFlags.DoNotWrapExceptions, null, a_type == null ? null : new[] { a_value }, null);
                return;
            }
        }
        throw new ArgumentException(p_object.name + " has no " + p_method);
    }

    private static void Report()
    {
        foreach (Text a_text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            Show(a_text, a_text.name + ": " + a_text.text.Replace("\n", " | "));
        }
        foreach (AudioSource a_source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
        {
            Show(a_source, a_source.name + (a_source.isPlaying && a_source.clip != null ? " plays " + a_source.clip.name : " is silent"));
        }
        foreach (GameObject a_sumo in GameObject.FindGameObjectsWithTag("Sumo"))
        {
            SumoController a_controller = a_sumo.GetComponent<SumoController>();
            Show(a_sumo, a_sumo.name + " at " + a_sumo.transform.localPosition + (a_controller.enabled ? "" : ", controls off") + (a_controller.IsAlive ? "" : ", dead"));
        }
    }

    private static void Show(object p_key, string p_line)
    {
        if (!s_shown.TryGetValue(p_key, out string a_last) || a_last != p_line)
        {
            s_shown[p_key] = p_line;
            Console.WriteLine(p_line);
        }
    }
}
