using UnityEngine;

/// <summary>
/// Class for rocket launcher projectiles.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class Rocket : MonoBehaviour {

    #region variables
    /// <summary>
    /// Side area of the rocket used for drag calculations.
    /// </summary>
    public float SideArea;
    /// <summary>
    /// The force with which is the projectile moved.
    /// </summary>
    public float PropellingForce;
    /// <summary>
    /// The factor by which the rocket should be deal damage to the hit part.
    /// </summary>
    [Range(0, 10)]
    public float DamageFactor;
    /// <summary>
    /// The speed with which can the rocket turn.
    /// </summary>
    [Range(0f, 1f)]
    public float TurnSpeed = 0.5f;
    /// <summary>
    /// Prefab spawned at the rocket's position and rotation when it hits something.
    /// </summary>
    public GameObject Explosion;
    /// <summary>
    /// The target of the rocket launcher(homing projectile).
    /// </summary>
    private Transform target;
    private Rigidbody rocketbody;
    private Vector3 propellingForceVector, torqueVector;
    /// <summary>
    /// Set on the first solid hit, because Destroy only takes effect at the end of the frame and
    /// more trigger contacts can arrive before that.
    /// </summary>
    private bool hasExploded;
    #endregion
    /// <summary>
    /// Called when the rocket is fired from the rocket launcher.
    /// The method initializes the rigidbody variable and applies a force to the body.
    /// </summary>
    /// <param name="target">The transform of the target</param>
    public void Launch(Transform target)
    {
        // Launch must run before the first FixedUpdate, which reads rocketbody, target and
        // propellingForceVector.
        rocketbody = GetComponent<Rigidbody>();
        propellingForceVector = new Vector3(0, 0, PropellingForce);
        this.target = target;
        // One-off impulse along local Z for the launch kick; FixedUpdate then keeps adding the
        // same vector as a continuous force.
        rocketbody.AddRelativeForce(propellingForceVector,ForceMode.Impulse);
    }
    /// <summary>
    /// Called every 0.02 sec.Does the physics math of the program
    /// like the drag,the steering torque and the propelling force.
    /// </summary>
    void FixedUpdate()
    {
        //if the target is outside the steering ability of the rocket the movement stops.
        if (!target || Vector3.Angle(transform.forward, target.position - transform.position) > 80)
        {
            // Thrust and steering both stop here, so an off-axis rocket flies on under plain
            // physics.
            return;
        }
        //creating vectors for the x and y planes.
        Vector3 vel = transform.InverseTransformDirection(rocketbody.velocity);
        Vector2 perpForceVectorX = new Vector2(vel.x, vel.z);
        Vector2 perpAbsVectorX = new Vector2(transform.forward.x, transform.forward.z);
        // Angles between the reversed velocity and the facing, projected on two planes and
        // converted to radians for Mathf.Sin.
        float xAngle = Mathf.Deg2Rad * Vector2.Angle(-perpForceVectorX, perpAbsVectorX);
        Vector2 perpForceVectorY = new Vector2(vel.z, vel.y);
        Vector2 perpAbsVectorY = new Vector2(transform.forward.z, transform.forward.y);
        float yAngle = Mathf.Deg2Rad * Vector2.Angle(-perpForceVectorY, perpAbsVectorY);
        float distance = Vector3.Distance(transform.position, target.position);
        //calculate the drag with physics formula.
        Vector3 drag = vel.normalized * vel.sqrMagnitude / 2 * (SideArea * Mathf.Sin(xAngle) + SideArea * Mathf.Sin(yAngle));
        //moving the rocket forward and turning it.
        Vector3 torqueVector = transform.InverseTransformDirection(Vector3.Cross(Vector3.Cross(rocketbody.velocity, transform.forward), rocketbody.velocity).normalized);
        // The sideways steering force is scaled by the drag size, so it grows with speed.
        torqueVector *= drag.magnitude;
        rocketbody.AddRelativeForce((propellingForceVector - drag + torqueVector));
        // Each step closes TurnSpeed of the remaining turn: 0.5 halves it. It aims at the same
        // raised point that TargetAcquisitor raycasts to.
        Quaternion lookAtTarget = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(target.position + target.up * StaticValues.RobotScaleOffset - transform.position, transform.up), TurnSpeed);
        rocketbody.MoveRotation(lookAtTarget);
    }
    private void OnTriggerEnter(Collider other)
    {
        // Skips trigger colliders such as radar spheres, and any hit after the first.
        if (other.isTrigger || hasExploded) return;
		// Only hits under a Robot-tagged root deal damage, and the hit collider itself must carry
		// a BodyPart.
		if (other.transform.root.CompareTag (StaticValues.RobotTag)) {		//damage robot parts
			other.GetComponent<BodyPart> ().Damage (DamageFactor);
		}								//destroy the rocket
        hasExploded = true;
        Instantiate(Explosion,transform.position,transform.rotation);
        Destroy(gameObject);
    }
}
