/*
 * Fires hitscan shots with heat and spread. Fire is gated by the rate inherited from Weapon and by
 * an overheat lock. It adds heat in proportion to the time since the last shot, casts
 * BulletsPerSingleFire rays jittered by AccuracyError, draws pooled tracers, damages BodyPart
 * colliders and ejects one shell. Update advances fireTime, turns off the muzzle light after 0.05
 * s, cools the gun once it is idle, decays spread toward zero, and lifts the lock when heat falls
 * below 0.1.
 */
using UnityEngine;

public class Gun : Weapon
{
    [Range(0f, 1f)]
    public float lethality;
    public int BulletsPerSingleFire;
    ///Gun Goes to Maximum heat in this seconds
    public float HeatUpTime;
    ///Gun Cools back into normal in seconds.
    public float CoolDownTime;
    public ParticleSystem GunSmoke;
    public Transform ShellOutlet;
    public GameObject RoboHitEffect;


	private float CurrentHeat = 0;
    private float AccuracyError;
    private bool HasHeatedUp;

    public float GetAccuracyError { get { return AccuracyError; } }
    public float GetCurrentHeat {  get { return CurrentHeat; } }
    public bool GunHasHeatedUp {  get { return HasHeatedUp; } }


    void Start()
    {
        FireLight.SetActive(false);
        GunSmoke.Stop();
        Sound = GetComponent<AudioSource>();

        RoboHitEffect = Resources.Load<GameObject>("RoboHitFX");
    }
    void Update()
    {
        fireTime += Time.deltaTime;
        if (fireTime >= 0.05f)
        {
            FireLight.SetActive(false);
        }
        if (fireTime > 1.5f * (1f / firingRate))
        {
            // Cooling starts only after 1.5 firing intervals pass without a shot. With
            // CoolDownTime 3, heat falls by a third per second, clamped to the range 0 to 1.
            CurrentHeat = Mathf.Clamp01(CurrentHeat - ((1f / CoolDownTime) * Time.deltaTime));
            Sound.Stop();
        }
        // Each frame spread moves a deltaTime fraction of the way to zero, so it shrinks smoothly
        // between bursts.
        AccuracyError = Mathf.Lerp(AccuracyError, 0, Time.deltaTime);

        // The lock stays on until heat drops under 0.1, and CoolDown then zeroes heat outright.
        if (CurrentHeat < 0.1f && HasHeatedUp)
        {
            CoolDown();
        }
        if (GunSmoke.isPlaying && !HasHeatedUp)
        {
            GunSmoke.Stop();
        }
    }

    public override void Shoot()
	{
		Fire();
	}
    public void Fire()
    {
        // Both the rate and the overheat lock must allow the shot; otherwise the call does
        // nothing.
        if(fireTime >= (1f / firingRate) && !HasHeatedUp)
        {
            Sound.Play();
            FireLight.SetActive(true);
            // After a pause the elapsed time is reset, so the first shot after idling adds no
            // heat.
            if (fireTime > 1.5f * (1f / firingRate))
            {
                fireTime = 0;
            }
            // Example: firingRate 10 and HeatUpTime 2 make each sustained shot add 0.1 / 2 = 0.05.
            // The 19th shot reaches 0.95, passes 0.9 and locks the gun.
            CurrentHeat = CurrentHeat + ((1f / HeatUpTime) * fireTime);
            fireTime = 0.0f;
            if (CurrentHeat > 0.9f && !HasHeatedUp)
            {
                HasHeatedUp = true;
                GunSmoke.Play();
            }
            
            for(int i=0;i< BulletsPerSingleFire; i++)
            {
                // One random value offsets both right and up, so every pellet moves along the same
                // diagonal through the aim direction.
                float randErr = Random.Range(-AccuracyError, AccuracyError);
                RaycastHit hit;
                if (Physics.Raycast(barrel.position, (barrel.forward + barrel.right * randErr + barrel.up * randErr).normalized, out hit))
                {
                    // The tracer length is the hit distance; when the ray hits nothing, the tracer
                    // below uses 100.
                    BulletPool.PoolInstance.ShootBullet(barrel.position, Quaternion.LookRotation((barrel.forward + barrel.right * randErr + barrel.up * randErr).normalized, barrel.up), hit.distance);

                    if (hit.collider.GetComponent<BodyPart>())
                    {
                        Instantiate(RoboHitEffect, hit.point, Quaternion.Euler(Vector3.one * (Random.Range(0, 360))));
                        hit.collider.GetComponent<BodyPart>().Damage(lethality);
                    }
                }
                else
                {
                    BulletPool.PoolInstance.ShootBullet(barrel.position, Quaternion.LookRotation((barrel.forward + barrel.right * randErr + barrel.up * randErr).normalized, barrel.up), 100);
                }
                // Spread moves toward 0.1 with a growing weight: from zero, the first pellet
                // leaves 0.01, and the second 0.01 + 0.2 × 0.09 = 0.028.
                AccuracyError = Mathf.Lerp(AccuracyError, 0.1f, 0.1f * (i+1));
            }
            

            // One shell per Fire call, whatever the pellet count.
            ShellPool.PoolInstance.EjectShell(ShellOutlet.position, ShellOutlet.rotation);
        }
    }

    /// <summary>
    /// Cooldown and fire again after this.
    /// </summary>
    public void CoolDown()
    {
        HasHeatedUp = false;
        CurrentHeat = 0;
    }
}
