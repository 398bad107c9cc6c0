/*
 * Switches menu panels by activating one object and deactivating the one it replaces, playing a
 * click through MainMSoundHndlr.SoundSingleton. That singleton must be set before any button is
 * used. The panels run from main to levels, robots and then weapons. SelectLevel saves the chosen
 * level first, and StartGame loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class MainMenu : MonoBehaviour
{
    public GameObject LevelSelectionGO;
    public GameObject MainGO;
    public GameObject SettingsGo;
    public GameObject RoboSelection;
    public GameObject WeapSelection;
    public GameObject CoinMenu;
    public GameObject Robos;
    public GameObject Wepos;
    public GameObject ShshkaRobo;
    public void ShowLevelScreen(bool state)
    {
        LevelSelectionGO.SetActive(state);
        MainGO.SetActive(!state);
        ShshkaRobo.SetActive(!state);
        MainMSoundHndlr.SoundSingleton.PlayClickSound();
    }

    public void ShowSettings(bool state)
    {
        SettingsGo.SetActive(state);
        MainGO.SetActive(!state);
        ShshkaRobo.SetActive(!state);
        MainMSoundHndlr.SoundSingleton.PlayClickSound();
    }
    public void Exit()
    {
        Application.Quit();
    }
    public void CoinGetMenu(bool state)
    {
        CoinMenu.SetActive(state);
    }
    public void ShowRoboSelection(bool state)
    {
        RoboSelection.SetActive(state);
        Robos.SetActive(state);
        LevelSelectionGO.SetActive(!state);
        MainMSoundHndlr.SoundSingleton.PlayClickSound();

    }
    public void ShowWeaponSelection(bool state)
    {
        WeapSelection.SetActive(state);
        Wepos.SetActive(state);
        RoboSelection.SetActive(!state);
        Robos.SetActive(!state);
        MainMSoundHndlr.SoundSingleton.PlayClickSound();
    }

    public void SelectLevel(int levelInd)
    {
        PlayerPrefs.SetInt(StaticValues.SelectedLevel, levelInd);
        // ShowRoboSelection already plays a click, so selecting a level plays two.
        ShowRoboSelection(true);
        MainMSoundHndlr.SoundSingleton.PlayClickSound();
    }
    public void StartGame()
    {
        // The click is played after LoadScene is called, while the current scene is still active.
        SceneManager.LoadScene(1);
        MainMSoundHndlr.SoundSingleton.PlayClickSound();
    }
    public void SetSensitivity(float val)
    {
        // Saved only; InputHandler reads this key when it starts.
        PlayerPrefs.SetFloat(StaticValues.SensitivityStr, val);
    }
}
