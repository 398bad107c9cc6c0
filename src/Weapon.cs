using UnityEngine;

/// <summary>
/// Base class for weapon scripts acting as an API for the player or AI.
/// Used for getting and setting shared values.
/// It is an abstract class so every variable that needs to be shared wont be
/// repeated in the child weapons source code.
/// The component can not be added to objects in editor because its abstract.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public abstract class Weapon : MonoBehaviour
{
    /// <summary>
    /// The firing rate of the weapon.
    /// Used for both the gun and the rocket to define the times between rocket firing
    /// and gun fire bullet rate.
    /// </summary>
    public float firingRate;
    /// <summary>
    /// The light in the barrel tip that illuminates when shooting bullets or rockets.
    /// </summary>
    public GameObject FireLight;
    /// <summary>
    /// The barrel point of the weapon. Source of the projectile.
    /// </summary>
    public Transform barrel;
    /// <summary>
    /// shooting sound.
    /// </summary>
    public AudioSource Sound;
    /// <summary>
    /// the clock of the fire, so the firing rate is not exceeded.
    /// </summary>
    [HideInInspector]
    public float fireTime;
    /// <summary>
    /// The shoot method for each weapon type(and the rocket).
    /// Called from the robotShooting method.
    /// </summary>
    public abstract void Shoot();
}
