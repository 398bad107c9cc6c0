using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in's state is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Acts as the host and the player: loads a scene with the example's builders from fresh saved
/// data; frames run through the example's Program.Frames.
/// </summary>
static class Play
{
    public static void Load(int scene, params (string key, int value)[] saved)
    {
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in saved)
            PlayerPrefs.SetInt(key, value);
        StaticValues.AudioOff = false;
        StaticValues.MusicOn = true;
        Host.Touches.Clear();
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Host.Step(0.02f);
    }

    public static string Output(Action act)
    {
        TextWriter console = Console.Out;
        var written = new StringWriter();
        Console.SetOut(written);
        try { act(); }
        finally { Console.SetOut(console); }
        return written.ToString();
    }

    public static BodyPart Part(GameObject robot, string name) => Array.Find(robot.GetComponentsInChildren<BodyPart>(), p => p.gameObject.name == name);
    public static RobotShooting Shooter => Scenes.Player.GetComponent<RobotShooting>();
    public static RocketLauncher Launcher => (RocketLauncher)Shooter.SecondaryGun;
}
