using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scenes as the player does: loads, lets frames pass, holds the stick, presses buttons.</summary>
public static class Play
{
    static Play() { Scenes.Register(); }

    public static playerControl Player { get { return playerControl.Instance; } }
    public static ShopManager Shop { get { return ShopManager.Instance; } }

    /// <summary>An empty PlayerPrefs store, a seeded Random, the game unpaused and the stick let go; then the scene and its first frame.</summary>
    public static void Load(int scene, int seed = 1)
    {
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(seed);
        Time.timeScale = 1;
        Stick(0, 0);
        SceneManager.LoadScene(scene);
        Engine.Step(1);
    }

    public static void Stick(float h, float v)
    {
        CrossPlatformInputManager.SetAxis("Horizontal", h);
        CrossPlatformInputManager.SetAxis("Vertical", v);
    }

    public static void Frames(int n) { Engine.Step(n); }

    /// <summary>A button press or an animation event: SendMessage on the named object.</summary>
    public static void Click(string name, string method, object arg = null) { GameObject.Find(name).SendMessage(method, arg); }

    public static GameObject Find(string name) { return GameObject.Find(name); }

    /// <summary>Steers the stick toward the point until the player stands within reach of it, then lets go.</summary>
    public static void Walk(Vector3 to, float within = 0.3f)
    {
        for (int i = 0; i < 2000; i++)
        {
            Vector3 way = to - Player.transform.position;
            way.y = 0;
            if (way.magnitude < within) break;
            way = way.normalized;
            Stick(way.x, way.z);
            Frames(1);
        }
        Stick(0, 0);
    }

    public static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual); }

    /// <summary>What the game prints (sounds, ads, analytics, errors) while the action runs.</summary>
    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}
