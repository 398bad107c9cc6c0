/*
 * Drives the game's own scripts as a player and a device would: it seeds saved preferences, loads
 * the menu, calls menu and ad actions, starts a level, then feeds button presses and touches frame
 * by frame and prints what the scripts report. Scenes.Register has to come before the first
 * LoadScene, as it puts the scene builders into Host.Scenes. Touches reach the game only through
 * Host.Touches, which Frames refills before every Host.Step; the objects read back come from the
 * static fields that the Scenes builders fill.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the host for one short session: the menu's settings, ads, a level and the game start,
/// then a few seconds of moving, turning and firing, at 50 frames a second.
/// </summary>
public static class Program
{
    /// <summary>
    /// Runs frames with these touches held, then lets go.
    /// </summary>
    public static void Frames(int count, params Touch[] touches)
    {
        // Each step is 0.02 s, so 50 frames make one second; a count of 0 runs no frame but still
        // empties the list.
        for (int i = 0; i < count; i++)
        {
            // Refilled on every frame so each one sees exactly these touches; the Clear after the
            // loop leaves later frames with no finger down.
            Host.Touches.Clear();
            Host.Touches.AddRange(touches);
            Host.Step(0.02f);
        }
        Host.Touches.Clear();
    }

    public static Touch Finger(int id, TouchPhase phase, float x, float y, float dx = 0)
    {
        return new Touch { fingerId = id, phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(dx, 0) };
    }

    static int rockets;

    static void FireMissile(RocketLauncher launcher)
    {
        Scenes.Controls.FireMissile();
        // A fireTime of 0 right after the fire call counts as a launch; anything else is only
        // logged.
        if (launcher.fireTime == 0)
        {
            rockets++;
            Console.WriteLine("Missile fired at " + launcher.Target.gameObject.name);
        }
        else
        {
            Console.WriteLine("Missile not ready or no target");
        }
    }

    public static void Main()
    {
        Scenes.Register();
        // Saved on the device by earlier plays.
        PlayerPrefs.SetInt(StaticValues.coins, 120);
        PlayerPrefs.SetInt(StaticValues.LevelsCleared, 2);
        PlayerPrefs.SetInt(StaticValues.SelectedGun, 0);
        PlayerPrefs.SetInt(StaticValues.SelectedSecondary, 2);

        Console.WriteLine("== Main menu");
        SceneManager.LoadScene(0);
        // One frame runs before the coin text is read, so the newly loaded menu has been stepped
        // once.
        Frames(1);
        Console.WriteLine("Coins shown: " + CoinHndlr.coinObj.coinTxt.text);
        Scenes.Menu.ShowSettings(true);
        MainMSoundHndlr.SoundSingleton.SoundsOn(false);
        MainMSoundHndlr.SoundSingleton.MusicOn(true);
        Console.WriteLine("Music on: " + StaticValues.MusicOn);
        MainMSoundHndlr.SoundSingleton.MusicOn(false);
        Scenes.Menu.SetSensitivity(0.3f);
        Scenes.Menu.ShowSettings(false);
        Scenes.Ads.RequestBanner();
        Scenes.Ads.HideBanner();
        Scenes.Ads.RequestInterstitial();
        Scenes.Ads.ShowInterstitial();
        Scenes.Ads.ShowRewardBasedVideo();
        Scenes.Ads.RequestRewardBasedVideo();
        Scenes.Ads.ShowRewardBasedVideo();
        Scenes.Menu.ShowLevelScreen(true);
        Frames(1);
        // GetComponentsInChildren finds only buttons under an active object, and LevelSelection is
        // built inactive, hence ShowLevelScreen(true) and a frame first.
        Console.WriteLine("Levels unlocked: " + Scenes.Menu.LevelSelectionGO.GetComponentsInChildren<Button>().Count(b => b.interactable));
        Scenes.Menu.SelectLevel(1);
        Scenes.Menu.StartGame();
        Frames(2);

        Console.WriteLine("== Game, level " + PlayerPrefs.GetInt(StaticValues.SelectedLevel, 0));
        RobotShooting shooter = Scenes.Player.GetComponent<RobotShooting>();
        RocketLauncher launcher = (RocketLauncher)shooter.SecondaryGun;
        Console.WriteLine("Primary gun: " + shooter.PrimaryGun[0].gameObject.name + " in " + shooter.PrimaryGun[0].transform.parent.gameObject.name);
        Console.WriteLine("Secondary: " + launcher.gameObject.name + " on " + launcher.transform.parent.gameObject.name);
        Console.WriteLine("Rocket UI shown: " + GameObject.FindGameObjectWithTag(StaticValues.RocketUITag).activeSelf);

        Scenes.Controls.FireGun(true);
        for (int second = 1; second <= 2; second++)
        {
            // With the trigger held, heat is printed after 1 s and after 2 s of fire.
            Frames(50);
            Console.WriteLine("Gun heat after " + second + " s of fire: " + shooter.PrimaryGun[0].GetCurrentHeat.ToString("0.00"));
        }
        Scenes.Controls.FireGun(false);
        FireMissile(launcher);
        Frames(50);

        // Finger 0 goes down, is held 100 px higher for 50 frames (1 s), then lifts.
        Frames(1, Finger(0, TouchPhase.Began, 400, 300));
        Frames(50, Finger(0, TouchPhase.Moved, 400, 400));
        Frames(1, Finger(0, TouchPhase.Ended, 400, 400));
        Console.WriteLine("Player moved to z " + Scenes.Player.transform.position.z.ToString("0.0"));
        Frames(1, Finger(1, TouchPhase.Began, 1400, 500));
        // Finger 1 drags 10 px right per frame for 10 frames, then back by the same amount;
        // Vector3.Angle is unsigned and measured from +z, the player's starting facing.
        Frames(10, Finger(1, TouchPhase.Moved, 1400, 500, 10));
        Console.WriteLine("Player turned to " + Vector3.Angle(Vector3.forward, Scenes.Player.transform.forward).ToString("0") + " degrees");
        Frames(10, Finger(1, TouchPhase.Moved, 1400, 500, -10));
        Frames(100);
        FireMissile(launcher);
        Frames(100);

        Console.WriteLine("== State");
        Console.WriteLine("Player gun heat: " + shooter.PrimaryGun[0].GetCurrentHeat.ToString("0.00"));
        foreach (GameObject enemy in Scenes.Enemies)
        {
            // A destroyed enemy keeps its name and tests false, which adds the marker.
            Console.WriteLine(enemy.name + (enemy ? "" : " (destroyed)") + " part health: " + string.Join(", ", enemy.GetComponentsInChildren<BodyPart>().Select(p => p.gameObject.name + " " + p.Health.ToString("0.0"))));
        }
        Console.WriteLine("Rockets fired: " + rockets);
        Console.WriteLine("Coins shown: " + CoinHndlr.coinObj.coinTxt.text);
    }
}
