using UnityEngine;

public class BulletPool : MonoBehaviour
{
	public int BulletPoolSize;
	public GameObject Bullet;
	public Transform[] BulletBag;
	private int currBullet;
	public static BulletPool PoolInstance;     //Singleton

	void Start ()
    {
		PoolInstance = this;
		BulletBag = new Transform[BulletPoolSize];
		for (int i = 0; i < BulletPoolSize; i++)
		{
			BulletBag[i] = Instantiate (Bullet, transform).transform;
			BulletBag[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the next tracer from the barrel along the shot, stretched to the given distance.
	/// </summary>
	public void ShootBullet (Vector3 startPos, Quaternion startRot, float distance)	//call in from shooting
    {
		Transform bullet = BulletBag[currBullet];
		bullet.position = startPos;
		bullet.rotation = startRot;
		bullet.localScale = new Vector3(bullet.localScale.x, bullet.localScale.y, distance);
		bullet.gameObject.SetActive(true);
		// Wraps around, so the oldest tracer is reused.
		currBullet = (currBullet + 1) % BulletPoolSize;
	}
}
