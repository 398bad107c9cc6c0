using UnityEngine;
using UnityEngine.UI;

public class LevelLocks : MonoBehaviour
{
    Button[] LevelButtons;
    // Use this for initialization
    void Start()
    {
        LevelButtons = GetComponentsInChildren<Button>();
        // The bound is capped at Length - 1, so the last button is never unlocked here; with
        // nothing cleared, only the first one is.
        for (int i = 0; i < Mathf.Clamp(PlayerPrefs.GetInt(StaticValues.LevelsCleared, 0) + 1, 0, LevelButtons.Length - 1); i++)
        {
            LevelButtons[i].interactable = true;
        }
    }
}
