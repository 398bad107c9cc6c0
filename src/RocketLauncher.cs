using UnityEngine;

/// <summary>
/// Weapon script for the rocket launcher.
/// </summary>
[RequireComponent(typeof(TargetAcquisitor))]
public class RocketLauncher : Weapon {

    /// <summary>
    /// Prefab of rocket that is fired.
    /// </summary>
    public GameObject RocketGO;
	[HideInInspector]
	public Transform Target;
    public float RecoilSpeed;
    public AudioClip RocketLaunchFailedSound;

    private TargetAcquisitor launcherRadar;
    private float startlocalZPos;
    private bool shot;
    /// <summary>
    /// Called before the first frame.
    /// Initialize the variables.
    /// </summary>
    void Start(){
        launcherRadar = GetComponent<TargetAcquisitor>();
        startlocalZPos = transform.localPosition.z;
        Sound = GetComponent<AudioSource>();
    }
    /// <summary>
    /// Fires a rocket at the current target if one is acquired and the launcher is ready,
    /// otherwise plays the failure sound.
    /// </summary>
    public override void Shoot()
    {
        // Cooldown is 1 / firingRate seconds: a firingRate of 0.5 allows one rocket every 2 s.
        // Firing with no target or too early only plays the fail sound.
        if (!Target || fireTime < 1 / firingRate)
        {
            Sound.PlayOneShot(RocketLaunchFailedSound);
            return;
        }
        shot = true;
        FireLight.SetActive(true);
        Sound.Play();
        // Restarting the clock also times the muzzle light, which Update switches off after 0.05
        // s.
        fireTime = 0;
        GameObject rocket = Instantiate(RocketGO, barrel.position, barrel.rotation);
        rocket.GetComponent<Rocket>().Launch(Target);
    }

    private void Update()
    {
        fireTime += Time.deltaTime;
        if(fireTime >= 0.05f)
        {
            FireLight.SetActive(false);
        }
        // Recoil
        if (shot && transform.localPosition.z > 0.2f)
        {
            transform.localPosition -= new Vector3(0, 0, RecoilSpeed * Time.deltaTime);
            if (transform.localPosition.z <= 0.2f)
                shot = false;
        }
        else if (!shot && transform.localPosition.z <= 0.8f)
        {
            transform.localPosition += new Vector3(0, 0, 1 * Time.deltaTime);
        }
        if (launcherRadar)
        {
            // A lost or hidden target is replaced by the first visible robot, or null if none is
            // visible.
            if (Target == null)
            {
                Target = launcherRadar.AcquireTarget();
            }
            else if (!launcherRadar.TargetVisible(Target))
            {
                Target = launcherRadar.AcquireTarget();
            }
        }    
    }
}
