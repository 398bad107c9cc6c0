using UnityEngine;

/// <summary>
/// Only toggles its own object to show or hide the message.
/// </summary>
public class NECoinsMessage : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void ShowNECoins(bool state)
    {
        gameObject.SetActive(state);
    }
}
