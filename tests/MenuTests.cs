/*
 * Runs the main menu scene (scene 0) and checks panel switching, level choice and unlocking, sound
 * and music settings across a scene reload, turning sensitivity carried into the game, the coin
 * display and the ad script's printed events. Each test loads the menu with Play.Load, optionally
 * with saved (key, number) pairs, and then drives the menu, sound and coin objects directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Read through the sound singleton on each access, so the speaker is found again after a scene
    /// reload.
    /// </summary>
    static AudioSource Speaker => MainMSoundHndlr.SoundSingleton.GetComponent<AudioSource>();

    [Fact]
    public void PanelsSwapAndGoBackWithAClick()
    {
        Play.Load(0);
        MainMenu menu = Scenes.Menu;

        // Opening the level screen hides the main panel and the robot showcase and plays the click
        // sound.
        menu.ShowLevelScreen(true);
        Assert.True(menu.LevelSelectionGO.activeSelf);
        Assert.False(menu.MainGO.activeSelf);
        Assert.False(menu.ShshkaRobo.activeSelf);
        Assert.True(Speaker.isPlaying);
        menu.ShowRoboSelection(true);
        Assert.True(menu.RoboSelection.activeSelf && menu.Robos.activeSelf);
        Assert.False(menu.LevelSelectionGO.activeSelf);
        menu.ShowWeaponSelection(true);
        Assert.True(menu.WeapSelection.activeSelf && menu.Wepos.activeSelf);
        Assert.False(menu.RoboSelection.activeSelf || menu.Robos.activeSelf);
        // Each Show call with false steps back one panel, so undoing them in reverse order ends on
        // the main panel.
        menu.ShowWeaponSelection(false);
        menu.ShowRoboSelection(false);
        menu.ShowLevelScreen(false);
        Assert.True(menu.MainGO.activeSelf && menu.ShshkaRobo.activeSelf);
        Assert.False(menu.LevelSelectionGO.activeSelf || menu.RoboSelection.activeSelf || menu.WeapSelection.activeSelf);

        menu.ShowSettings(true);
        Assert.True(menu.SettingsGo.activeSelf);
        Assert.False(menu.MainGO.activeSelf);
        menu.ShowSettings(false);
        Assert.True(menu.MainGO.activeSelf);
        menu.CoinGetMenu(true);
        Assert.True(menu.CoinMenu.activeSelf);

        menu.Exit();
        // Exit is checked through Host.QuitRequested.
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void ChosenLevelIsSavedAndStartGameLoadsTheGame()
    {
        Play.Load(0);
        // Picking a level saves it under SelectedLevel and moves straight on to robot selection.
        Scenes.Menu.SelectLevel(3);
        Assert.Equal(3, PlayerPrefs.GetInt(StaticValues.SelectedLevel, 0));
        Assert.True(Scenes.Menu.RoboSelection.activeSelf);

        MainMenu menu = Scenes.Menu;
        menu.StartGame();
        Program.Frames(1);
        // One frame after StartGame the menu object is destroyed and the game scene, with its
        // player and HUD, is up.
        Assert.False(menu);
        Assert.True(Scenes.Player);
        Assert.NotNull(GameObject.FindGameObjectWithTag("HUD"));
    }

    [Theory]
    [InlineData(1, 2)]
    [InlineData(9, 5)]
    public void ClearedLevelsUnlockTheNextUpToTheLast(int cleared, int unlocked)
    {
        Play.Load(0, (StaticValues.LevelsCleared, cleared));
        Scenes.Menu.ShowLevelScreen(true);
        Program.Frames(1);
        bool[] open = Scenes.Menu.LevelSelectionGO.GetComponentsInChildren<Button>().Select(b => b.interactable).ToArray();
        // The expected pattern is true for the first unlocked buttons and false for the rest.
        Assert.Equal(Enumerable.Range(0, 5).Select(i => i < unlocked), open);
    }

    [Fact]
    public void SoundAndMusicChoicesSurviveASceneLoad()
    {
        Play.Load(0);
        // Passing true turns these off: the speaker mutes and child 0 of the singleton is
        // deactivated.
        MainMSoundHndlr.SoundSingleton.SoundsOn(true);
        MainMSoundHndlr.SoundSingleton.MusicOn(true);
        Assert.True(Speaker.mute);
        Assert.False(MainMSoundHndlr.SoundSingleton.transform.GetChild(0).gameObject.activeSelf);

        // After reloading the scene, the same choices must still hold.
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Program.Frames(1);
        Assert.True(Speaker.mute);
        Assert.False(MainMSoundHndlr.SoundSingleton.transform.GetChild(0).gameObject.activeSelf);
        MainMSoundHndlr.SoundSingleton.SoundsOn(false);
        MainMSoundHndlr.SoundSingleton.MusicOn(false);
        Assert.False(Speaker.mute);
        Assert.True(MainMSoundHndlr.SoundSingleton.transform.GetChild(0).gameObject.activeSelf);
        // Passing false turns both back on, which the StaticValues flags reflect.
        Assert.True(StaticValues.MusicOn && !StaticValues.AudioOff);

        Assert.False(Speaker.isPlaying);
        MainMSoundHndlr.SoundSingleton.PlayErrorSound();
        Assert.True(Speaker.isPlaying);
    }

    [Fact]
    public void SavedSensitivityScalesTurningInTheGame()
    {
        Play.Load(0);
        // At sensitivity 0.5, a 20-pixel move on the turning side within one frame turns the
        // player 10 degrees.
        Scenes.Menu.SetSensitivity(0.5f);
        Scenes.Menu.StartGame();
        Program.Frames(2);

        Program.Frames(1, Program.Finger(0, TouchPhase.Began, 1500, 500));
        Program.Frames(1, Program.Finger(0, TouchPhase.Moved, 1520, 500, 20));
        Assert.Equal(10, Vector3.Angle(Vector3.forward, Scenes.Player.transform.forward), 2);
    }

    [Fact]
    public void CoinsAreShownAndTheMessageToggles()
    {
        Play.Load(0, (StaticValues.coins, 75));
        // The coin text shows the saved count on load, and UpdateCoinTxt rereads it from the
        // prefs.
        Assert.Equal("75", CoinHndlr.coinObj.coinTxt.text);
        PlayerPrefs.SetInt(StaticValues.coins, 30);
        CoinHndlr.coinObj.UpdateCoinTxt();
        Assert.Equal("30", CoinHndlr.coinObj.coinTxt.text);

        Scenes.CoinsMessage.ShowNECoins(true);
        Assert.True(Scenes.CoinsMessage.gameObject.activeSelf);
        Scenes.CoinsMessage.ShowNECoins(false);
        Assert.False(Scenes.CoinsMessage.gameObject.activeSelf);
    }

    [Fact]
    public void AdsLoadShowAndReportEveryEvent()
    {
        Play.Load(0);
        GoogleMobileAdsDemoScript ads = Scenes.Ads;
        // Play.Output captures what the action prints. Showing a video before one is loaded, and
        // again after it has closed, must both report that it is not ready.
        string printed = Play.Output(() =>
        {
            ads.ShowRewardBasedVideo();
            ads.RequestBanner();
            ads.HideBanner();
            ads.RequestInterstitial();
            ads.ShowInterstitial();
            ads.RequestRewardBasedVideo();
            ads.ShowRewardBasedVideo();
            ads.ShowRewardBasedVideo();
        });
        string[] expected =
        {
            "Reward based video ad is not ready yet.", "Blank banner 480x108 created at TopRight", "HandleAdLoaded event received.", "Blank banner destroyed",
            "HandleInterstitialLoaded event received.", "HandleInterstitialOpened event received", "HandleInterstitialClosed event received",
            "HandleRewardBasedVideoLoaded event received.", "HandleRewardBasedVideoOpened event received", "HandleRewardBasedVideoStarted event received",
            "HandleRewardBasedVideoRewarded event received for 10 coins", "HandleRewardBasedVideoClosed event received", "Reward based video ad is not ready yet.",
        };
        // Only trimmed lines that are expected are kept, once each in first-seen order, so other
        // output and repeats are ignored.
        string[] lines = printed.Split('\n').Select(l => l.Trim()).Where(expected.Contains).Distinct().ToArray();
        Assert.Equal(expected.Distinct(), lines);
        // Distinct removes the repeated "not ready" line from the comparison, so this checks
        // separately that the output ends with it.
        Assert.EndsWith("Reward based video ad is not ready yet.", printed.Trim());
    }
}
