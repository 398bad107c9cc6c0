/*
 * Keeps a fixed ring of pre-instantiated shell bodies under this object and reuses them in turn:
 * EjectShell places, activates and pushes the next one. Start must run first, since it fills
 * ShellBag and sets PoolInstance.
 */
using UnityEngine;

public class ShellPool : MonoBehaviour
{
	public int ShellPoolSize;
	public GameObject Shell;
	public Rigidbody[] ShellBag;
	private int currShell;
	public static ShellPool PoolInstance;     //Singleton

	void Start ()
    {
		PoolInstance = this;
		ShellBag = new Rigidbody[ShellPoolSize];
		for (int i = 0; i < ShellPoolSize; i++) 
		{
			ShellBag[i]= Instantiate (Shell, Vector3.zero, Quaternion.Euler(Vector3.zero)).GetComponent<Rigidbody>();
			ShellBag [i].transform.SetParent (transform);
		}

	}

	public void EjectShell (Vector3 startPos,Quaternion startRot)	//call in from shooting
    {
		ShellBag [currShell].transform.position = startPos;
		ShellBag [currShell].transform.rotation = startRot;
        ShellBag[currShell].gameObject.SetActive(true);
        ShellBag[currShell].AddForce(ShellBag[currShell].transform.up * Random.Range(0, 5)+ ShellBag[currShell].transform.right * Random.Range(-1, 1), ForceMode.Impulse);
        // increment pool (Object Pooling)
        currShell++;
		// Wrapping to 0 reuses the oldest shell; with a size of 3, the indices go 0, 1, 2, 0.
		if (currShell >= ShellPoolSize)
			currShell = 0;
	}
}
