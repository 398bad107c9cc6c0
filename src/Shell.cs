using UnityEngine;
using System.Collections;

public class Shell : MonoBehaviour
{
	private AudioSource sound;        
	
	// Use this for initialization
	void Start ()
    {
        sound = GetComponent<AudioSource>();
	}

    /// <summary>
    /// Unity runs this as a coroutine. The shell is disabled after its sound ends so the pool can
    /// reuse it. Without an AudioSource it stays active.
    /// </summary>
    IEnumerator OnCollisionEnter(Collision coll)
    {
        if (sound)
        {
            sound.Play();               // play collision sound
            while (sound.isPlaying)     // wait until it's done playing
            {
                yield return null;
            }
            gameObject.SetActive(false);
        }
    }
}
