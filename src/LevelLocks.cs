using UnityEngine;
using UnityEngine.UI;

public class LevelLocks : MonoBehaviour
{
    Button[] LevelButtons;
    // Use this for initialization
    void Start()
    {
        LevelButtons = GetComponentsInChildren<Button>();
        // The bound is capped at the button count; with nothing cleared, only the first one is
        // unlocked.
        for (int i = 0; i < Mathf.Clamp(PlayerPrefs.GetInt(StaticValues.LevelsCleared, 0) + 1, 0, LevelButtons.Length); i++)
        {
            LevelButtons[i].interactable = true;
        }
    }
}
