using UnityEngine;

/// <summary>
/// Fires the robot's weapons for the player's controls or the AI.
/// Add to the puppet master of each robot.
/// </summary>
public class RobotShooting : MonoBehaviour
{
    /// <summary>
    /// WeaponAssigner fills index 0, so the array exists before it runs.
    /// </summary>
    public Gun[] PrimaryGun = new Gun[1];
    public Weapon SecondaryGun;

    private bool firing;

    /// <summary>
    /// While firing, the primary guns are asked to shoot every frame; each gun keeps its own rate.
    /// </summary>
    void Update()
    {
        if (!firing)
            return;
        foreach (Gun gun in PrimaryGun)
        {
            if (gun)
                gun.Shoot();
        }
    }

    public void StartFiring()
    {
        firing = true;
    }
    public void StopFiring()
    {
        firing = false;
    }
    public void FireSecondary()
    {
        if (SecondaryGun)
            SecondaryGun.Shoot();
    }
}
