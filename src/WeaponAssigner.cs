using UnityEngine;

/// <summary>
/// Used to assign primary and secondary weapon to the robot.
/// Instantiate the gun game object as a child of the meant gun holder.
/// Add to script to the puppet master of each robot.
/// All Robot prefabs are designed to fit any primary and secondary
/// weapons.
/// </summary>
public class WeaponAssigner : MonoBehaviour {

    public GameObject rightHandGunP;
    public GameObject SecondaryWeaponP;
    public GameObject[] PrimaryWeaponList;
    public GameObject[] SecondaryWeaponList;
    public GameObject PWCrosshair;
    public GameObject HeatBar;
    public GameObject SWCrosshair;
    public Transform GunBarrel;                     // all gun barrels are assigned the same barrel tip object location.

    private RobotShooting myshooter;
    private GameObject HUD;
    private int gunInd = 0;
    /// <summary>
    /// -1 means no secondary weapon, and AssignSecondaryWeapon then returns early.
    /// </summary>
    private int SgunInd = -1;                       // -1 is no secondary weapon

    private void Start()
    {
        HUD = GameObject.FindGameObjectWithTag("HUD");
        myshooter = GetComponent<RobotShooting> ();

		// Only the player reads the saved loadout. AI robots keep index 0 and -1 unless the
		// setters change them.
		if (gameObject.layer == StaticValues.playerLayer) {										//is player and not AI
			gunInd = PlayerPrefs.GetInt (StaticValues.SelectedGun, 0);							//get pref gun of 0 if null
			// The saved secondary is stored one higher than the list index: saved 0 gives -1
			// (none), and saved 2 gives index 1, the rocket launcher.
			SgunInd = PlayerPrefs.GetInt (StaticValues.SelectedSecondary, 0) -1;				//get pref gun of 0 if null
		}

        AssignSecondaryWeapon();
        AssignPrimaryWeapon ();
    }

    /// <summary>
    /// Used for a switching primary weapon between levels.
    /// </summary>
    /// <param name="gunInd"></param>
    public void SetPrimaryGunInd(int gunInd)
    {
        // Takes effect on the next AssignPrimaryWeapon call; Start calls it once.
        this.gunInd = gunInd;
    }
    /// <summary>
    /// Used for switching secondary weapon between levels.
    /// </summary>
    /// <param name="SgunInd"></param>
    public void SetSecondaryGunInd(int SgunInd)
    {
        this.SgunInd = SgunInd;
    }
    public void AssignPrimaryWeapon()
    {
        // gunInd must be a valid index in PrimaryWeaponList.
        GameObject rg = GameObject.Instantiate(PrimaryWeaponList[gunInd]);                          //Add gun to hand pivot
        rg.transform.SetParent(rightHandGunP.transform);                                            //Instantiate the string of weapons selected in editor in the hand pivot
        rg.transform.localPosition = Vector3.zero;
        rg.transform.localRotation = Quaternion.Euler(Vector3.zero);
        myshooter.PrimaryGun[0] = rg.GetComponent<Gun>();                                               //Add to shooter script
        // Every gun fires from the one shared barrel tip.
        myshooter.PrimaryGun[0].barrel = GunBarrel;
        if (gameObject.layer == StaticValues.playerLayer) 
        {                                       //if the gun is the players then add the gun HUD script
            // The HUD is built only for the player. Objects tagged HUD and GunHeat must be active,
            // because tag lookups find only active objects.
            GunHUD gunHUD = rg.AddComponent<GunHUD> ();
            gunHUD.crosshair = Instantiate(PWCrosshair,HUD.transform).GetComponent<UnityEngine.UI.Image>();
            gunHUD.heatBar = GameObject.FindGameObjectWithTag("GunHeat").GetComponent<UnityEngine.UI.Slider>();
            gunHUD.heatBarBG = gunHUD.heatBar.GetComponentInChildren<UnityEngine.UI.Outline>().GetComponent<UnityEngine.UI.Image>();
            gunHUD.StartGunHUD();
        }
        //END PRIMARY WEAPON
    }
    //Same as primary
    public void AssignSecondaryWeapon()
    {

        // Index 0 is a secondary with no rocket UI, so the gun-only UI stays up.
        if (SgunInd < 1 && gameObject.layer == StaticValues.playerLayer)// no rocket launcher equipped
        {
            // Tag lookups only find active objects, so both UI roots must be active when this
            // runs. After one is hidden, a later lookup for it fails.
            GameObject.FindGameObjectWithTag(StaticValues.GunOnlyUITag).SetActive(true);
            GameObject.FindGameObjectWithTag(StaticValues.RocketUITag).SetActive(false);
        }
        if (SgunInd == -1)
            return;

        GameObject rl = GameObject.Instantiate(SecondaryWeaponList[SgunInd]);                                       //Add secondary weapon to its pivot
        rl.transform.SetParent(SecondaryWeaponP.transform);
        rl.transform.localPosition = Vector3.zero;
        rl.transform.localRotation = Quaternion.Euler(Vector3.zero);

        // Only index 1 is wired as SecondaryGun. Other indexes add the model alone.
        if (SgunInd == 1)
        {                                                                           //special secondary weapon
            myshooter.SecondaryGun = rl.GetComponentInChildren<RocketLauncher>();
            if (gameObject.layer == StaticValues.playerLayer)
            {
                GameObject.FindGameObjectWithTag(StaticValues.GunOnlyUITag).SetActive(false);
                GameObject.FindGameObjectWithTag(StaticValues.RocketUITag).SetActive(true);
                // The HUD is added at runtime; its crosshair must be set before StartRLHUD.
                RocketLauncherHUD rocketHUD = myshooter.SecondaryGun.gameObject.AddComponent<RocketLauncherHUD>();
                rocketHUD.crosshair = Instantiate(SWCrosshair,HUD.transform).GetComponent<UnityEngine.UI.Image>();
                rocketHUD.StartRLHUD();
            }
        }
    }

}
