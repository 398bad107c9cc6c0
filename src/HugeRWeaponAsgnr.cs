/*
 * Sets up a robot's weapons when it spawns. Start runs the secondary setup before the primary.
 * Only a robot on the player layer gets HUD components: a rocket crosshair, a gun crosshair and
 * the heat bar, created under the object tagged HUD. For every robot, the child Gun takes its
 * rate, heat, pellet and damage stats from the PrimaryGuns entry indexed by the saved SelectedGun,
 * default 0. The saved index has to fall within the PrimaryGuns array.
 */
using UnityEngine;
using UnityEngine.UI;

public class HugeRWeaponAsgnr : MonoBehaviour
{
    public GameObject PWCrosshair;
    public GameObject HeatBar;
    public GameObject SWCrosshair;
    public GameObject[] PrimaryGuns;
    public Transform GunBarrel;
    public Transform TurretP;
    public GameObject TurretGO;
    RobotShooting myshooter;
    GameObject HUD;

	void Start () {
        HUD = GameObject.FindGameObjectWithTag("HUD");
        myshooter = GetComponent<RobotShooting>();
        AssignSecondaryWeapon();
        AssignPrimaryWeapon();
	}

    public void AssignPrimaryWeapon()
    {
        Gun MGun = GetComponentInChildren<Gun>();
        if (gameObject.layer == StaticValues.playerLayer)
        {
            GunHUD gunHUD = MGun.gameObject.AddComponent<GunHUD>();
            gunHUD.crosshair = Instantiate(PWCrosshair, HUD.transform).GetComponent<Image>();
            gunHUD.heatBar = GameObject.FindGameObjectWithTag("GunHeat").GetComponent<Slider>();
            // The heat bar's background is found as the Image on the slider's first child that has
            // an Outline.
            gunHUD.heatBarBG = gunHUD.heatBar.GetComponentInChildren<Outline>().GetComponent<Image>();
            // StartGunHUD is called only after the crosshair and bar are assigned, because it
            // reads the crosshair's size.
            gunHUD.StartGunHUD();
        }
        Gun sourceGun = PrimaryGuns[PlayerPrefs.GetInt(StaticValues.SelectedGun, 0)].GetComponent<Gun>();
        // Only these six fields are copied from the template; barrel, smoke and other references
        // stay those of the robot's own gun.
        MGun.fireTime = sourceGun.fireTime;
        MGun.firingRate = sourceGun.firingRate;
        MGun.CoolDownTime = sourceGun.CoolDownTime;
        MGun.BulletsPerSingleFire = sourceGun.BulletsPerSingleFire;
        MGun.HeatUpTime = sourceGun.HeatUpTime;
        MGun.lethality = sourceGun.lethality;

    }
    public void AssignSecondaryWeapon()
    {
        RocketLauncher rocketGun = GetComponentInChildren<RocketLauncher>();
        if (gameObject.layer == StaticValues.playerLayer)
        {
            // FindGameObjectWithTag returns only active objects, so both UI objects must be active
            // when this runs.
            GameObject.FindGameObjectWithTag(StaticValues.GunOnlyUITag).SetActive(false);
            GameObject.FindGameObjectWithTag(StaticValues.RocketUITag).SetActive(true);

            RocketLauncherHUD rocketHUD = rocketGun.gameObject.AddComponent<RocketLauncherHUD>();
            rocketHUD.crosshair = Instantiate(SWCrosshair, HUD.transform).GetComponent<Image>();
            rocketHUD.StartRLHUD();
            // The saved value defaults to -1, which gives -2 here. The turret is built only when
            // the stored value is 1.
            if (PlayerPrefs.GetInt(StaticValues.SelectedSecondary, -1) - 1 == 0)
            {
                GameObject turret = Instantiate(TurretGO, TurretP);
                turret.transform.localPosition = Vector3.zero;
                turret.transform.localRotation = Quaternion.identity;
            }
        }

    }
}
