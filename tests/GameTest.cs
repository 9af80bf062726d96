using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one world per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scene afresh for each test and drives it with the example's commands.
/// </summary>
public abstract class GameTest
{
    protected readonly StringWriter m_log = new StringWriter();

    protected GameTest()
    {
        Load(false);
    }

    protected void Load(bool p_multiplayer)
    {
        Engine.Reset();
        Console.SetOut(m_log);
        Scene.Build(p_multiplayer);
        Program.Execute("wait 0.1");
    }

    protected static void Do(params string[] p_commands)
    {
        Array.ForEach(p_commands, Program.Execute);
    }

    protected static T Get<T>(string p_name)
    {
        return GameObject.Find(p_name).GetComponent<T>();
    }

    protected static string Text(string p_name)
    {
        return Get<Text>(p_name).text;
    }

    protected static SumoController Player()
    {
        return UnityEngine.Object.FindObjectOfType<Control_Player>().GetComponent<SumoController>();
    }

    /// <summary>
    /// The wave mode's opponents.
    /// </summary>
    protected static SumoController[] Opponents()
    {
        return Array.ConvertAll(UnityEngine.Object.FindObjectsOfType<Control_AI>(), a => a.GetComponent<SumoController>());
    }
}
