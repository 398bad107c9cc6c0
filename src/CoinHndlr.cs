/*
 * Shows the saved coin count, default zero, in a text field; the static coinObj lets callers
 * refresh it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinHndlr : MonoBehaviour
{
    public static CoinHndlr coinObj;
    public Text coinTxt;
    // Use this for initialization
    void Start()
    {
        coinObj = this;
        UpdateCoinTxt();
    }
    public void UpdateCoinTxt()
    {
        coinTxt.text = PlayerPrefs.GetInt(StaticValues.coins, 0).ToString();
    }
}
