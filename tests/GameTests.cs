/*
 * Drives the game scene frame by frame and checks the player's loadout, guns and heat, the bullet
 * and shell pools, radar, rocket launcher, HUDs, camera and threat map. Every test starts with
 * Play.Load, whose first argument is the scene number and whose other arguments are pairs of a
 * StaticValues key and a saved number. The helper properties below read Play and Scenes again on
 * each access, so they always point at what the latest load built. Time advances through
 * Program.Frames, optionally with touches from Program.Finger, and Scenes.Controls presses the
 * fire buttons.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Saves secondary choice 2, which the tests using it expect to yield Play.Launcher with a
    /// rocket HUD and radar.
    /// </summary>
    static readonly (string, int) RocketLauncherSaved = (StaticValues.SelectedSecondary, 2);
    /// <summary>
    /// Resolved on each use, so it must be read after Play.Load in the same test, never cached
    /// across loads.
    /// </summary>
    static Gun PlayerGun => Play.Shooter.PrimaryGun[0];
    /// <summary>
    /// Scenes.Enemies is indexed by position: the turret robot comes first and the armed robot
    /// second.
    /// </summary>
    static GameObject TurretEnemy => Scenes.Enemies[0];
    static GameObject ArmedEnemy => Scenes.Enemies[1];

    /// <summary>
    /// Matches child transforms by exact object name anywhere under the robot; it is used to tell
    /// whether a part such as ShoulderPod was mounted.
    /// </summary>
    static bool Holds(GameObject robot, string name) => Array.Exists(robot.GetComponentsInChildren<Transform>(), t => t.gameObject.name == name);

    /// <summary>
    /// The enemy turret shares the pools; with it still, they hold only what a test fires.
    /// </summary>
    static void StopTurret() => TurretEnemy.GetComponentInChildren<TurretGun>().gameObject.SetActive(false);

    /// <summary>
    /// Moves every enemy 500 units behind the origin, far enough that the radar and launcher tests
    /// below then find no target.
    /// </summary>
    static void SendEnemiesAway()
    {
        foreach (GameObject enemy in Scenes.Enemies)
            enemy.transform.position = new Vector3(0, 0, -500);
    }

    [Fact]
    public void SavedLoadoutIsWiredWithItsHud()
    {
        // Gun choice 1 plus secondary 2 gives the player a shotgun in the right hand and a
        // shoulder-mounted launcher, each with its HUD.
        Play.Load(1, (StaticValues.SelectedGun, 1), RocketLauncherSaved);
        Assert.Equal("Shotgun", PlayerGun.gameObject.name);
        Assert.Equal("RightHand", PlayerGun.transform.parent.gameObject.name);
        Assert.Equal("GunBarrel", PlayerGun.barrel.gameObject.name);
        Assert.NotNull(PlayerGun.GetComponent<GunHUD>());
        Assert.Equal("Shoulder", Play.Launcher.transform.parent.gameObject.name);
        Assert.NotNull(Play.Launcher.GetComponent<RocketLauncherHUD>());
        Assert.True(GameObject.FindGameObjectWithTag(StaticValues.RocketUITag).activeSelf);
        // A null here means no active object carries the gun-only UI tag, because a launcher is
        // equipped.
        Assert.Null(GameObject.FindGameObjectWithTag(StaticValues.GunOnlyUITag));

        // The AI robot keeps what its setters chose, with no HUD.
        Gun enemyGun = ArmedEnemy.GetComponent<RobotShooting>().PrimaryGun[0];
        // The armed enemy is configured independently of the saved prefs: it also carries a
        // shotgun and a ShoulderPod, but no HUD and no secondary gun.
        Assert.Equal("Shotgun", enemyGun.gameObject.name);
        Assert.Null(enemyGun.GetComponent<GunHUD>());
        Assert.True(Holds(ArmedEnemy, "ShoulderPod"));
        Assert.Null(ArmedEnemy.GetComponent<RobotShooting>().SecondaryGun);
    }

    [Fact]
    public void WithNoSavedSecondaryOnlyTheGunUiShows()
    {
        Play.Load(1);
        Assert.Equal("MachineGun", PlayerGun.gameObject.name);
        Assert.Null(Play.Shooter.SecondaryGun);
        Assert.False(Holds(Scenes.Player, "ShoulderPod") || Holds(Scenes.Player, "RocketLauncher"));
        Assert.True(GameObject.FindGameObjectWithTag(StaticValues.GunOnlyUITag).activeSelf);
        Assert.Null(GameObject.FindGameObjectWithTag(StaticValues.RocketUITag));
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(2, false)]
    public void HugeRobotTakesTheSavedGunsStatsAndItsTurret(int secondary, bool turret)
    {
        // Robot choice 1 swaps the saved gun for HugeGun whatever gun was saved, and only
        // secondary 1 adds a TurretGun, as the inline data pairs show.
        Play.Load(1, (StaticValues.SelectedRobot, 1), (StaticValues.SelectedGun, 1), (StaticValues.SelectedSecondary, secondary));
        Assert.Equal("HugeGun", PlayerGun.gameObject.name);
        // A tuple compare checks three stats at once: 6 bullets per shot, firing rate 2 and
        // lethality 0.05.
        Assert.Equal((6, 2f, 0.05f), (PlayerGun.BulletsPerSingleFire, PlayerGun.firingRate, PlayerGun.lethality));
        Assert.NotNull(PlayerGun.GetComponent<GunHUD>());
        Assert.NotNull(Play.Launcher.GetComponent<RocketLauncherHUD>());
        Assert.True(GameObject.FindGameObjectWithTag(StaticValues.RocketUITag).activeSelf);
        Assert.Equal(turret, Scenes.Player.GetComponentInChildren<TurretGun>() != null);
    }

    [Fact]
    public void GunShotHitsTheEnemyWithATracerAndAShell()
    {
        Play.Load(1);
        // Without this the enemy turret's own shots would also take pool slots, and the
        // slot-by-slot checks below would fail.
        StopTurret();
        Program.Frames(30);
        BodyPart torso = Play.Part(TurretEnemy, "Torso");
        Scenes.Controls.FireGun(true);
        Program.Frames(1);
        // The torso starts at 10, so one frame of fire must take exactly 0.1, compared to four
        // decimals.
        Assert.Equal(9.9f, torso.Health, 4);
        // Pools hand out slots in order, so the first shot uses slot 0 of each bag and slot 1
        // stays inactive.
        Transform tracer = BulletPool.PoolInstance.BulletBag[0];
        Assert.True(tracer.gameObject.activeSelf);
        // The tracer is stretched along z, and the test expects a length between 24 and 25.
        Assert.InRange(tracer.localScale.z, 24f, 25f);
        Assert.False(BulletPool.PoolInstance.BulletBag[1].gameObject.activeSelf);
        Assert.True(ShellPool.PoolInstance.ShellBag[0].gameObject.activeSelf);
        Assert.False(ShellPool.PoolInstance.ShellBag[1].gameObject.activeSelf);

        Program.Frames(49);
        // Fifty frames of holding fire in total: from 10, a health of 9.45 to 8.95 means 0.55 to
        // 1.05 damage, about six to ten hits at 0.1 each.
        Assert.InRange(torso.Health, 8.95f, 9.45f);
        Assert.InRange(PlayerGun.GetCurrentHeat, 0.2f, 0.34f);
    }

    [Fact]
    public void OverheatedGunLocksUntilCooledBelowATenth()
    {
        Play.Load(1);
        BodyPart torso = Play.Part(TurretEnemy, "Torso");
        Scenes.Controls.FireGun(true);
        // The 500-frame cap keeps a gun that never overheats from looping forever; the assert
        // below then fails instead.
        for (int i = 0; i < 500 && !PlayerGun.GunHasHeatedUp; i++)
            Program.Frames(1);
        Assert.True(PlayerGun.GunHasHeatedUp && PlayerGun.GunSmoke.isPlaying);
        float health = torso.Health;
        // While overheated, twenty more frames of held fire must do no damage at all.
        Program.Frames(20);
        Assert.Equal(health, torso.Health);
        // The heat has started to fall but is still above 0.1, so the gun must stay locked.
        Assert.InRange(PlayerGun.GetCurrentHeat, 0.1f, 0.9f);
        Assert.True(PlayerGun.GunHasHeatedUp);

        Scenes.Controls.FireGun(false);
        // After release, 100 frames must cool the gun fully to 0 and stop the smoke.
        Program.Frames(100);
        Assert.False(PlayerGun.GunHasHeatedUp || PlayerGun.GunSmoke.isPlaying);
        Assert.Equal(0, PlayerGun.GetCurrentHeat);
    }

    [Fact]
    public void ShellsComeInTurnLandWithASoundAndArePutAway()
    {
        Play.Load(1);
        StopTurret();
        Program.Frames(30);
        Rigidbody[] bag = ShellPool.PoolInstance.ShellBag;
        // Two ejections take slots 0 and 1 in turn; slot 0 starts at the exact spot given and slot
        // 2 stays unused.
        ShellPool.PoolInstance.EjectShell(new Vector3(10, 3, 0), Quaternion.identity);
        ShellPool.PoolInstance.EjectShell(new Vector3(-10, 3, 0), Quaternion.identity);
        Assert.True(Vector3.Distance(new Vector3(10, 3, 0), bag[0].transform.position) < 0.001f);
        Assert.True(bag[1].gameObject.activeSelf);
        Assert.False(bag[2].gameObject.activeSelf);

        AudioSource sound = bag[0].GetComponent<AudioSource>();
        bool heard = false;
        // Runs until shell 0 is put away, at most 200 frames; the |= below records a sound on any
        // single frame, since the clip may already have ended when the shell is put away.
        for (int i = 0; i < 200 && bag[0].gameObject.activeSelf; i++)
        {
            Program.Frames(1);
            heard |= sound.isPlaying;
        }
        Assert.True(heard);
        Assert.False(bag[0].gameObject.activeSelf);
        // The shell is put away only after landing, so its last height is just above the ground.
        Assert.True(bag[0].transform.position.y < 0.05f);
    }

    [Fact]
    public void GunHudFollowsHeatAndAim()
    {
        Play.Load(1);
        GunHUD hud = PlayerGun.GetComponent<GunHUD>();
        Scenes.Controls.FireGun(true);
        Program.Frames(20);
        // The heat bar mirrors the gun's heat value exactly after 20 frames of fire.
        Assert.Equal(PlayerGun.GetCurrentHeat, hud.heatBar.value);
        Assert.Equal(Color.red, hud.crosshair.color);
        Assert.True(hud.crosshair.rectTransform.sizeDelta.x > 40);
        // While firing, the crosshair is red, wider than 40 and rotated.
        Assert.NotEqual(Quaternion.identity, hud.crosshair.rectTransform.rotation);
        for (int i = 0; i < 500 && !PlayerGun.GunHasHeatedUp; i++)
            Program.Frames(1);
        Program.Frames(10);
        // After overheating, the bar background is tinted toward red, with the red channel still
        // within 0 to 1.
        Assert.True(hud.heatBarBG.color.r > hud.heatBarBG.color.g && hud.heatBarBG.color.r <= 1);

        Scenes.Controls.FireGun(false);
        // Facing 180 degrees turns the barrel away from both enemies, which lie ahead of the
        // player at load, as the threat map test shows, so the crosshair turns green.
        Scenes.Player.transform.rotation = Quaternion.Euler(0, 180, 0);
        Program.Frames(1);
        Assert.Equal(Color.green, hud.crosshair.color);
        // The crosshair tracks the screen point of a spot 100 units along the barrel, to two
        // decimals.
        Vector3 aim = Camera.main.WorldToScreenPoint(PlayerGun.barrel.position + PlayerGun.barrel.forward * 100);
        Assert.Equal(aim.x, hud.crosshair.rectTransform.position.x, 2);
        Assert.Equal(aim.y, hud.crosshair.rectTransform.position.y, 2);
    }

    [Fact]
    public void RadarListsEnemiesAsTheyComeAndGo()
    {
        Play.Load(1, RocketLauncherSaved);
        TargetAcquisitor radar = Play.Launcher.GetComponent<TargetAcquisitor>();
        Program.Frames(30);
        // After 30 frames the radar is silent; AcquireTarget itself finds the armed enemy and
        // starts the sound.
        Assert.False(radar.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(ArmedEnemy.transform, radar.AcquireTarget());
        Assert.True(radar.GetComponent<AudioSource>().isPlaying);

        // Moving one enemy out of range per frame shows the radar falling back to the turret and
        // then to null.
        ArmedEnemy.transform.position = new Vector3(500, 0, 500);
        Program.Frames(1);
        Assert.Equal(TurretEnemy.transform, radar.AcquireTarget());
        TurretEnemy.transform.position = new Vector3(-500, 0, 500);
        Program.Frames(1);
        Assert.Null(radar.AcquireTarget());
    }

    [Fact]
    public void RadarPassesOverItsOwnSideAndRobotsOutOfSight()
    {
        Play.Load(1, RocketLauncherSaved);
        TargetAcquisitor radar = Play.Launcher.GetComponent<TargetAcquisitor>();
        ArmedEnemy.transform.position = new Vector3(500, 0, 500);
        Program.Frames(1);
        // A robot-tagged object on the player's layer, with a 2.5-radius sphere 7 above its root,
        // stands nearer than the turret; the radar must skip it.
        var friend = new GameObject("Friend") { tag = StaticValues.RobotTag, layer = StaticValues.playerLayer };
        friend.transform.position = new Vector3(-10, 0, 20);
        var friendBody = new GameObject("Body") { layer = StaticValues.playerLayer };
        friendBody.transform.SetParent(friend.transform);
        friendBody.transform.localPosition = new Vector3(0, 7, 0);
        friendBody.AddComponent<SphereCollider>().radius = 2.5f;
        Program.Frames(1);
        Assert.Equal(TurretEnemy.transform, radar.AcquireTarget());

        // A 3-radius sphere placed between the launcher and the turret blocks the line of sight.
        // No frame is needed, because the physics casts gather active colliders again on every
        // call.
        var wall = new GameObject("Wall");
        wall.transform.position = new Vector3(-1.3f, 8.8f, 15);
        wall.AddComponent<SphereCollider>().radius = 3;
        Assert.Null(radar.AcquireTarget());
        wall.SetActive(false);
        // With the wall gone, the turret placed 30 behind the origin is out of sight and still
        // gives null.
        TurretEnemy.transform.position = new Vector3(0, 0, -30);
        Program.Frames(1);
        Assert.Null(radar.AcquireTarget());
    }

    [Fact]
    public void KilledEnemyIsGoneAndTheLauncherTurnsToTheNext()
    {
        Play.Load(1, RocketLauncherSaved);
        // The launcher already targets the armed enemy right after load, before any frame runs.
        Assert.Equal(ArmedEnemy.transform, Play.Launcher.Target);
        // Ten damage to the legs kills the robot; two frames later it is destroyed (so it tests
        // false) and the launcher has moved to the turret.
        Play.Part(ArmedEnemy, "Legs").Damage(10);
        Program.Frames(2);
        Assert.False(ArmedEnemy);
        Assert.Equal(TurretEnemy.transform, Play.Launcher.Target);
    }

    [Fact]
    public void MissileHomesOnTheAcquiredTargetAndDamagesThePartItHits()
    {
        Play.Load(1, RocketLauncherSaved);
        Program.Frames(100);
        RocketLauncher launcher = Play.Launcher;
        Assert.Equal(ArmedEnemy.transform, launcher.Target);
        float rest = launcher.transform.localPosition.z;
        Scenes.Controls.FireMissile();
        // A shot that goes off resets fireTime to 0 at once; the launcher then recoils backward
        // along local z.
        Assert.Equal(0, launcher.fireTime);
        Program.Frames(5);
        Assert.True(launcher.transform.localPosition.z < rest);
        Program.Frames(100);
        // The missile halves the torso from 10 to 5 and leaves the legs untouched at 10.
        Assert.Equal(5, Play.Part(ArmedEnemy, "Torso").Health);
        Assert.Equal(10, Play.Part(ArmedEnemy, "Legs").Health);
    }

    [Fact]
    public void LauncherOnlyPlaysTheFailureSoundWithoutATargetOrDuringCooldown()
    {
        Play.Load(1, RocketLauncherSaved);
        Program.Frames(100);
        RocketLauncher launcher = Play.Launcher;
        AudioSource sound = launcher.GetComponent<AudioSource>();
        Scenes.Controls.FireMissile();
        Program.Frames(30);
        Assert.False(sound.isPlaying);
        // A second shot 30 frames later is still in cooldown: the failure sound plays and fireTime
        // is not reset.
        Scenes.Controls.FireMissile();
        Assert.True(sound.isPlaying);
        Assert.NotEqual(0, launcher.fireTime);

        SendEnemiesAway();
        Program.Frames(100);
        Assert.Null(launcher.Target);
        Assert.False(sound.isPlaying);
        // With no target, firing also plays the failure sound and does not reset fireTime.
        Scenes.Controls.FireMissile();
        Assert.True(sound.isPlaying);
        Assert.NotEqual(0, launcher.fireTime);
    }

    [Fact]
    public void RocketCrosshairFollowsTheTargetAndHidesWithoutOne()
    {
        Play.Load(1, RocketLauncherSaved);
        RocketLauncherHUD hud = Play.Launcher.GetComponent<RocketLauncherHUD>();
        Program.Frames(30);
        Assert.True(hud.crosshair.gameObject.activeSelf);
        // The crosshair sits on the screen point of the target raised by RobotScaleOffset, to
        // whole pixels.
        Vector3 target = Camera.main.WorldToScreenPoint(ArmedEnemy.transform.position + Vector3.up * StaticValues.RobotScaleOffset);
        Assert.Equal(target.x, hud.crosshair.rectTransform.position.x, 0);
        Assert.Equal(target.y, hud.crosshair.rectTransform.position.y, 0);
        Assert.True(hud.heatBarBG.color.r > hud.heatBarBG.color.g && hud.heatBarBG.color.r <= 1);

        SendEnemiesAway();
        Program.Frames(2);
        // Without a target the crosshair is hidden and parked at the zero position.
        Assert.False(hud.crosshair.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, hud.crosshair.rectTransform.position);
    }

    [Fact]
    public void EnemyTurretAimsAtThePlayerAndFires()
    {
        Play.Load(1);
        Program.Frames(50);
        Transform turretGun = TurretEnemy.GetComponentInChildren<Gun>().transform;
        Vector3 aimPoint = Scenes.Player.transform.position + Vector3.up * StaticValues.RobotScaleOffset;
        // After 50 frames the turret gun points within 1 degree of the player's raised centre and
        // has already hurt the player's torso.
        Assert.True(Vector3.Angle(turretGun.forward, aimPoint - turretGun.position) < 1);
        Assert.True(Play.Part(Scenes.Player, "Torso").Health < 10);
    }

    [Fact]
    public void LeftHalfMovesRightHalfTurnsAndButtonsFire()
    {
        Play.Load(1, RocketLauncherSaved);
        Program.Frames(100);
        Transform player = Scenes.Player.transform;
        // Finger 0 at x 400 is on the left half, the movement side; dragging it 200 pixels up for
        // 50 frames moves the player about 10 units forward.
        Program.Frames(1, Program.Finger(0, TouchPhase.Began, 400, 300));
        Program.Frames(50, Program.Finger(0, TouchPhase.Moved, 400, 500));
        Program.Frames(1, Program.Finger(0, TouchPhase.Ended, 400, 500));
        Assert.InRange(player.position.z, 9.5f, 10.5f);
        Vector3 stopped = player.position;
        // Finger 2 at x 1500 is on the right half, the turning side; three frames of a 20-pixel
        // move turn the player about 9 degrees and do not move it.
        Program.Frames(1, Program.Finger(2, TouchPhase.Began, 1500, 300));
        Program.Frames(3, Program.Finger(2, TouchPhase.Moved, 1520, 300, 20));
        Assert.Equal(9, Vector3.Angle(Vector3.forward, player.forward), 2);
        Assert.Equal(stopped, player.position);

        Scenes.Controls.FireGun(true);
        Program.Frames(1);
        // The fire light shows on the frame a shot fires and is off again 10 frames after release.
        Assert.True(PlayerGun.FireLight.activeSelf);
        Scenes.Controls.FireGun(false);
        Program.Frames(10);
        Assert.False(PlayerGun.FireLight.activeSelf);
        Scenes.Controls.FireMissile();
        Assert.Equal(0, Play.Launcher.fireTime);
    }

    [Fact]
    public void CameraFollowsBehindAndComesCloserPastAnObstacle()
    {
        Play.Load(1);
        Transform view = Camera.main.transform;
        Scenes.Player.transform.position = new Vector3(0, 0, 10);
        Program.Frames(100);
        // With the player at z 10, the camera settles at (0, 10, -5), an offset of 10 up and 15
        // behind.
        Assert.True(Vector3.Distance(view.position, new Vector3(0, 10, -5)) < 0.1f);

        // This sphere sits between the camera and the player, so the camera must move in past it,
        // beyond z 2.
        var obstacle = new GameObject("Obstacle");
        obstacle.transform.position = new Vector3(0, 6.5f, 3.3f);
        obstacle.AddComponent<SphereCollider>().radius = 1;
        Program.Frames(100);
        Assert.True(view.position.z > 2);

        obstacle.SetActive(false);
        view.GetComponent<TopDownCamera>().StayBehindTarget = false;
        Program.Frames(100);
        // Without StayBehindTarget the offset becomes (-15, 10, -15) from the player, so the
        // camera settles at (-15, 10, -5).
        Assert.True(Vector3.Distance(view.position, new Vector3(-15, 10, -5)) < 0.1f);
    }

    [Fact]
    public void ThreatMapTurnsOneMarkerTowardEachEnemy()
    {
        Play.Load(1);
        Program.Frames(2);
        Image[] markers = Scenes.Map.GetComponentsInChildren<Image>();
        // One marker per enemy. Marker 0 points straight up, so the turret is dead ahead. Marker 1
        // has x = 15/√(15²+35²) ≈ 0.394, so the armed enemy lies 15 across and 35 ahead.
        Assert.Equal(Scenes.Enemies.Length, markers.Length);
        Assert.Equal(0, Vector3.Angle(Vector3.up, markers[0].transform.rotation * Vector3.up), 2);
        Vector3 towardArmedEnemy = markers[1].transform.rotation * Vector3.up;
        Assert.Equal(15 / Math.Sqrt(15 * 15 + 35 * 35), towardArmedEnemy.x, 3);

        Scenes.Player.transform.rotation = Quaternion.Euler(0, 90, 0);
        Program.Frames(1);
        // After a yaw of 90 the player faces +x, so the turret ahead on +z is now to its left and
        // marker 0 points to x = -1.
        Assert.Equal(-1, (markers[0].transform.rotation * Vector3.up).x, 3);
    }
}
