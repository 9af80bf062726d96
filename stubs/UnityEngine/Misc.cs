// Stand-in for the rest of the engine the scripts use: Time, Debug (prints), PlayerPrefs (in
// memory for the process), Input (keys the host holds), assets, Animator, AudioSource,
// ParticleSystem and the inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return Engine.StepLength; } }
        /// <summary>
        /// Time is the frame count divided by 60 rather than a running sum of deltaTime, unlike
        /// Unity, and unscaledTime just repeats it.
        /// </summary>
        public static float time { get { return (float)(Engine.Frame / 60.0); } }
        public static float unscaledTime { get { return time; } }
    }

    public static class Debug
    {
        public static void Log(object p_message)
        {
            Console.WriteLine(p_message);
        }

        public static void LogError(object p_message)
        {
            Console.WriteLine("Error: " + p_message);
        }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();

        public static bool HasKey(string p_key) { return s_values.ContainsKey(p_key); }
        public static int GetInt(string p_key) { return s_values.TryGetValue(p_key, out object a_value) && a_value is int a_int ? a_int : 0; }
        public static float GetFloat(string p_key) { return s_values.TryGetValue(p_key, out object a_value) && a_value is float a_float ? a_float : 0; }
        public static void SetInt(string p_key, int p_value) { s_values[p_key] = p_value; }
        public static void SetFloat(string p_key, float p_value) { s_values[p_key] = p_value; }
        public static void DeleteAll() { s_values.Clear(); }
    }

    public enum KeyCode
    {
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow,
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode p_key)
        {
            return s_held.Contains(p_key);
        }

        /// <summary>
        /// The host's side (not a Unity API): holds or releases a key.
        /// </summary>
        public static void Hold(KeyCode p_key, bool p_down)
        {
            if (p_down)
            {
                s_held.Add(p_key);
            }
            else
            {
                s_held.Remove(p_key);
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class ParticleSystem : Component
    {
    }

    /// <summary>
    /// No renderer: triggers and bools do nothing.
    /// </summary>
    public class Animator : Behaviour
    {
        public void SetTrigger(string p_name)
        {
        }

        public void SetBool(string p_name, bool p_value)
        {
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop, unlike Unity, where it turns false when the clip
            // ends; PlayOneShot here plays nothing.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip p_clip)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string p_header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string p_tooltip)
        {
        }
    }
}
