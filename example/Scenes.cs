/*
 * Register maps build indices 0 and 1 to the two builders, and each builder creates objects
 * through Make and UI, adds the game's components, sets their fields and stores in the static
 * fields what Program reads; every build overwrites those fields. Inside BuildGame the order
 * matters: prefabs come first under an inactive holder so the robots, launchers and turret can be
 * pointed at them, then the HUD, the pools and input, then the player, the enemies and last the
 * camera, which needs the player. The Gun, Launcher and Turret helpers serve both for prefabs and
 * for weapons fixed on a robot.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the main menu (build index 0) and the game (build index 1) in code, with
/// the objects, components and inspector values that the scripts expect. Art is a blank
/// placeholder. The fields hold what a player taps.
/// </summary>
public static class Scenes
{
    public static MainMenu Menu;
    public static NECoinsMessage CoinsMessage;
    public static GoogleMobileAdsDemoScript Ads;
    public static GameObject Player;
    public static GameObject[] Enemies;
    public static InputHandler Controls;
    public static ThreatMap Map;

    public static void Register()
    {
        Host.Scenes[0] = BuildMainMenu;
        Host.Scenes[1] = BuildGame;
    }

    /// <summary>
    /// A child takes its parent's layer and turns with it.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, Vector3 at = default, bool active = true)
    {
        // The new object starts at the world origin with no rotation; SetParent keeps that, and
        // the local pose set afterwards then makes at an offset from the parent that turns with
        // it. The layer is copied only here, so a later change to the parent's layer does not
        // reach children already made.
        var made = new GameObject(name);
        if (parent)
        {
            made.layer = parent.layer;
            made.transform.SetParent(parent.transform);
        }
        made.transform.localPosition = at;
        made.transform.localRotation = Quaternion.identity;
        // An inactive object and everything under it are skipped by the tag search and by
        // GetComponentsInChildren.
        made.SetActive(active);
        return made;
    }

    static GameObject UI(string name, GameObject parent, string tag = "Untagged", bool active = true)
    {
        GameObject made = Make(name, parent, default, active);
        // Adding a RectTransform replaces the plain transform, keeping its local pose and
        // children; every UI object is 40 by 40.
        made.AddComponent<RectTransform>().sizeDelta = new Vector2(40, 40);
        made.tag = tag;
        return made;
    }

    static AudioClip Clip(string name) => Resources.Load<AudioClip>(name);

    public static void BuildMainMenu()
    {
        GameObject canvas = UI("Canvas", null);
        Menu = canvas.AddComponent<MainMenu>();
        Menu.MainGO = UI("Main", canvas);
        Menu.ShshkaRobo = Make("ShshkaRobo", canvas);
        Menu.LevelSelectionGO = UI("LevelSelection", canvas, active: false);
        Menu.LevelSelectionGO.AddComponent<LevelLocks>();
        // All five level buttons start not interactable; Program counts the interactable ones once
        // the level screen is shown.
        for (int i = 0; i < 5; i++)
            UI("Level" + (i + 1), Menu.LevelSelectionGO).AddComponent<Button>().interactable = false;
        Menu.SettingsGo = UI("Settings", canvas, active: false);
        Menu.RoboSelection = UI("RoboSelection", canvas, active: false);
        Menu.WeapSelection = UI("WeaponSelection", canvas, active: false);
        Menu.CoinMenu = UI("CoinMenu", canvas, active: false);
        Menu.Robos = Make("Robos", canvas, active: false);
        Menu.Wepos = Make("Weapons", canvas, active: false);

        GameObject sound = Make("Sound", canvas);
        sound.AddComponent<AudioSource>();
        MainMSoundHndlr soundHandler = sound.AddComponent<MainMSoundHndlr>();
        soundHandler.ClickSound = Clip("Click");
        soundHandler.ErrorSound = Clip("Error");
        Make("Music", sound).AddComponent<AudioSource>().clip = Clip("Music");

        Text coins = UI("Coins", canvas).AddComponent<Text>();
        // The Text is made first and then handed to the CoinHndlr on the same object.
        coins.gameObject.AddComponent<CoinHndlr>().coinTxt = coins;
        CoinsMessage = UI("NotEnoughCoins", canvas, active: false).AddComponent<NECoinsMessage>();
        Ads = Make("Ads", canvas).AddComponent<GoogleMobileAdsDemoScript>();
    }

    public static void BuildGame()
    {
        // Prefabs: kept under an inactive holder, on the player's layer.
        GameObject prefabs = Make("Prefabs", null, default, false);
        // Make gives a parentless object no layer, so the layer is set before anything goes under
        // the holder; every prefab made below then copies the player's layer.
        prefabs.layer = StaticValues.playerLayer;
        // After the position come firing rate, bullets per shot, heat-up time and lethality: the
        // machine gun has rate 10, 1 bullet, heat-up 3; the shotgun rate 2, 6 bullets, heat-up 2.
        GameObject[] guns = { Gun("MachineGun", prefabs, default, 10, 1, 3, 0.1f).gameObject, Gun("Shotgun", prefabs, default, 2, 6, 2, 0.05f).gameObject };
        // The secondary list holds a bare ShoulderPod at index 0 and a rocket launcher at index 1.
        GameObject[] secondaries = { Make("ShoulderPod", prefabs), Launcher(prefabs, default, prefabs).gameObject };
        GameObject gunCrosshair = UI("GunCrosshair", prefabs);
        gunCrosshair.AddComponent<Image>();
        GameObject rocketCrosshair = UI("RocketCrosshair", prefabs);
        rocketCrosshair.AddComponent<Image>();
        GameObject turret = Turret(prefabs, default);
        GameObject shell = Make("Shell", prefabs);
        shell.AddComponent<Shell>();
        shell.AddComponent<Rigidbody>();
        shell.AddComponent<SphereCollider>().radius = 0.05f;
        shell.AddComponent<AudioSource>().clip = Clip("ShellDrop");

        GameObject hud = UI("HUD", null, "HUD");
        GameObject gunHeat = UI("GunHeat", hud, "GunHeat");
        gunHeat.AddComponent<Slider>();
        UI("HeatBackground", gunHeat).AddComponent<Outline>().gameObject.AddComponent<Image>();
        UI("GunOnlyUI", hud, StaticValues.GunOnlyUITag);
        // RocketHeat sits under RocketUI, so hiding RocketUI also hides RocketHeat from the tag
        // search.
        GameObject rocketHeat = UI("RocketHeat", UI("RocketUI", hud, StaticValues.RocketUITag), "RocketHeat");
        UI("HeatBackground", rocketHeat).AddComponent<Outline>().gameObject.AddComponent<Image>();
        Map = UI("ThreatMap", hud).AddComponent<ThreatMap>();
        Map.threatTmp = UI("Threat", Map.gameObject);
        Map.threatTmp.AddComponent<Image>();

        // A sphere of radius 1000 centred 1000 below the origin has its top at y 0, under the
        // robots' feet.
        Make("Ground", null, new Vector3(0, -1000, 0)).AddComponent<SphereCollider>().radius = 1000;
        ShellPool shells = Make("ShellPool").AddComponent<ShellPool>();
        shells.ShellPoolSize = 10;
        shells.Shell = shell;
        BulletPool bullets = Make("BulletPool").AddComponent<BulletPool>();
        bullets.BulletPoolSize = 20;
        bullets.Bullet = Make("Tracer", prefabs);
        Controls = Make("Input").AddComponent<InputHandler>();

        Player = Robot("Player", StaticValues.playerLayer, Vector3.zero, 0);
        Player.AddComponent<RobotMotion>();
        // SelectedRobot 1 builds the huge robot with its weapons fixed on it; any other value, the
        // unset default 0 included, arms the player through WeaponAssigner like EnemyB.
        if (PlayerPrefs.GetInt(StaticValues.SelectedRobot, 0) == 1)
        {
            Player.name = "HugeRobot";
            HugeRWeaponAsgnr huge = Player.AddComponent<HugeRWeaponAsgnr>();
            Gun gun = Gun("HugeGun", Player, new Vector3(1.5f, 7, 2), 10, 2, 4, 0.1f);
            huge.GunBarrel = gun.barrel;
            huge.PrimaryGuns = guns;
            huge.PWCrosshair = gunCrosshair;
            huge.SWCrosshair = rocketCrosshair;
            huge.TurretP = Make("TurretPivot", Player, new Vector3(0, 10.5f, -1)).transform;
            huge.TurretGO = turret;
            RobotShooting shooter = Player.GetComponent<RobotShooting>();
            // Only slot 0 is replaced, so PrimaryGun must already have a first element at this
            // point.
            shooter.PrimaryGun[0] = gun;
            shooter.SecondaryGun = Launcher(Player, new Vector3(-2.5f, 9.5f, 0), prefabs);
        }
        else
        {
            Arm(Player, guns, secondaries, gunCrosshair, rocketCrosshair);
        }

        // EnemyA stands 30 ahead on z, turned to face back toward the player (yaw 180), with a
        // turret 10 up.
        GameObject turretEnemy = Robot("EnemyA", StaticValues.enemyLayer, new Vector3(0, 0, 30), 180);
        Turret(turretEnemy, new Vector3(0, 10, 0));
        // Yaw 200 gives EnemyB the facing (-0.34, 0, -0.94); from (15, 0, 35) the player lies at
        // about 203 degrees, so it looks within about 3 degrees of the player.
        GameObject armedEnemy = Robot("EnemyB", StaticValues.enemyLayer, new Vector3(15, 0, 35), 200);
        WeaponAssigner enemyWeapons = Arm(armedEnemy, guns, secondaries, gunCrosshair, rocketCrosshair);
        // The lists handed to Arm hold the Shotgun at index 1 and the ShoulderPod at index 0.
        enemyWeapons.SetPrimaryGunInd(1);
        enemyWeapons.SetSecondaryGunInd(0);
        Enemies = new[] { turretEnemy, armedEnemy };

        // The camera starts 10 up and 15 behind the player, the same vertical and horizontal
        // distances that TopDownCamera is given to keep.
        GameObject view = Make("Main Camera", null, new Vector3(0, 10, -15));
        view.tag = "MainCamera";
        view.AddComponent<Camera>();
        TopDownCamera follow = view.AddComponent<TopDownCamera>();
        follow.Target = Player.transform;
        follow.IdealVDistance = 10;
        follow.IdealHDistance = 15;
        follow.followSpeed = 5;
        follow.StayBehindTarget = true;
    }

    /// <summary>
    /// A robot root with a torso and legs to hit; it faces yaw degrees from +z.
    /// </summary>
    static GameObject Robot(string name, int layer, Vector3 position, float yaw)
    {
        GameObject robot = Make(name, null, position);
        robot.layer = layer;
        robot.tag = StaticValues.RobotTag;
        robot.transform.rotation = Quaternion.Euler(0, yaw, 0);
        robot.AddComponent<Rigidbody>().useGravity = false;
        robot.AddComponent<RobotShooting>();
        // The torso sphere spans heights 4.5 to 9.5 and the legs 0.5 to 4.5, so the two hit areas
        // meet at 4.5 with no gap.
        Make("Torso", robot, new Vector3(0, 7, 0)).AddComponent<BodyPart>().gameObject.AddComponent<SphereCollider>().radius = 2.5f;
        Make("Legs", robot, new Vector3(0, 2.5f, 0)).AddComponent<BodyPart>().gameObject.AddComponent<SphereCollider>().radius = 2;
        return robot;
    }

    static WeaponAssigner Arm(GameObject robot, GameObject[] guns, GameObject[] secondaries, GameObject gunCrosshair, GameObject rocketCrosshair)
    {
        WeaponAssigner assigner = robot.AddComponent<WeaponAssigner>();
        // All mount points are local to the robot and turn with it: hand at (1.5, 7, 2), barrel
        // 1.5 further forward at z 3.5, shoulder at (-2.5, 9.5, 0); the HugeRobot branch uses the
        // same hand and shoulder offsets.
        assigner.rightHandGunP = Make("RightHand", robot, new Vector3(1.5f, 7, 2));
        assigner.SecondaryWeaponP = Make("Shoulder", robot, new Vector3(-2.5f, 9.5f, 0));
        assigner.GunBarrel = Make("GunBarrel", robot, new Vector3(1.5f, 7, 3.5f)).transform;
        assigner.PrimaryWeaponList = guns;
        assigner.SecondaryWeaponList = secondaries;
        assigner.PWCrosshair = gunCrosshair;
        assigner.SWCrosshair = rocketCrosshair;
        return assigner;
    }

    static Gun Gun(string name, GameObject parent, Vector3 at, float firingRate, int bullets, float heatUpTime, float lethality)
    {
        GameObject made = Make(name, parent, at);
        Gun gun = made.AddComponent<Gun>();
        gun.firingRate = firingRate;
        gun.BulletsPerSingleFire = bullets;
        gun.HeatUpTime = heatUpTime;
        // Every gun cools down in 2, whatever its heat-up time.
        gun.CoolDownTime = 2;
        gun.lethality = lethality;
        // The muzzle light sits 1 ahead of the gun, the barrel 1.5 ahead and the shell outlet 0.5
        // to the right.
        gun.FireLight = Make("FireLight", made, new Vector3(0, 0, 1));
        gun.GunSmoke = Make("Smoke", made).AddComponent<ParticleSystem>();
        gun.ShellOutlet = Make("ShellOutlet", made, new Vector3(0.5f, 0, 0)).transform;
        gun.barrel = Make("Barrel", made, new Vector3(0, 0, 1.5f)).transform;
        // No AudioSource is added in this method, so one must come with Gun; AddComponent adds
        // whatever a RequireComponent attribute names.
        made.GetComponent<AudioSource>().clip = Clip("GunShot");
        return gun;
    }

    /// <summary>
    /// Its rocket prefab goes under the prefab holder.
    /// </summary>
    static RocketLauncher Launcher(GameObject parent, Vector3 at, GameObject prefabs)
    {
        GameObject made = Make("RocketLauncher", parent, at);
        RocketLauncher launcher = made.AddComponent<RocketLauncher>();
        launcher.firingRate = 0.5f;
        launcher.RecoilSpeed = 2;
        launcher.RocketLaunchFailedSound = Clip("LaunchFailed");
        launcher.FireLight = Make("FireLight", made, new Vector3(0, 0, 1.5f));
        launcher.barrel = Make("Barrel", made, new Vector3(0, 0, 2)).transform;
        // As with Gun, the AudioSource and the TargetAcquisitor are not added here and must come
        // with RocketLauncher, as the Rigidbody below must come with Rocket.
        made.GetComponent<AudioSource>().clip = Clip("RocketLaunch");
        made.GetComponent<TargetAcquisitor>().targetAcquiredSound = Clip("TargetAcquired");

        GameObject rocket = Make("Rocket", prefabs);
        Rocket rocketScript = rocket.AddComponent<Rocket>();
        rocket.GetComponent<Rigidbody>().useGravity = false;
        SphereCollider body = rocket.AddComponent<SphereCollider>();
        body.isTrigger = true;
        rocketScript.PropellingForce = 30;
        rocketScript.SideArea = 0.1f;
        rocketScript.DamageFactor = 5;
        rocketScript.Explosion = Make("Explosion", prefabs);
        launcher.RocketGO = rocket;
        return launcher;
    }

    static GameObject Turret(GameObject parent, Vector3 at)
    {
        GameObject turret = Make("Turret", parent, at);
        turret.AddComponent<TurretGun>();
        // The turret's gun is named TurretGun and has rate 4, one bullet per shot, heat-up 4 and
        // lethality 0.02.
        Gun(turret.name + "Gun", turret, default, 4, 1, 4, 0.02f);
        return turret;
    }
}
