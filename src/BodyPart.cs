using UnityEngine;

/// <summary>
/// A damageable part of a robot, on one of its colliders.
/// </summary>
public class BodyPart : MonoBehaviour
{
    public float Health = 10;

    /// <summary>
    /// When the part's health is used up the whole robot is destroyed.
    /// </summary>
    public void Damage(float amount)
    {
        Health -= amount;
        if (Health <= 0)
        {
            Destroy(transform.root.gameObject);
        }
    }
}
