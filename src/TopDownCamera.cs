using UnityEngine;

public class TopDownCamera : MonoBehaviour
{
    public Transform Target;
    public float IdealVDistance;
    public float IdealHDistance;
    public float VerticalRotOffset;
    public float followSpeed;
    private float goodHDistance;
    public float targetscaleOffset = 4.5f;
    public bool StayBehindTarget;
    public int targetlayer = StaticValues.playerLayer;  // set on inspector for this game
    public float cameraObstacleCheckRadius = 0.3f;             // the radius of the spherecast used for camera obstacle avoidance
    
    void Start()
    {
        goodHDistance = IdealHDistance;
    }

    /// <summary>
    /// Runs in FixedUpdate to move in step with the physics-driven target.
    /// </summary>
    void FixedUpdate()
    {
        FindGoodViewHDistance();
        CameraMovement();
    }

    //This method is used to calculate the horizontal look distance of the camera at any given moment
	void FindGoodViewHDistance()
    {
        Debug.DrawRay(Target.position + Target.up * targetscaleOffset, Target.position - Target.forward * IdealHDistance - Target.position + Target.up * targetscaleOffset, Color.black);
        RaycastHit HitInfo;
		// Casts from the raised head point toward a spot behind and above it, out to
		// IdealHDistance.
		if(Physics.SphereCast(Target.position + Target.up* targetscaleOffset,cameraObstacleCheckRadius,Target.position - Target.forward * IdealHDistance - Target.position + Target.up * targetscaleOffset,out HitInfo,IdealHDistance))
        {
            // A hit on the target's own layer leaves goodHDistance at its previous value.
            if (HitInfo.collider.gameObject.layer != targetlayer)
            {
                goodHDistance = HitInfo.distance;
            }
        }
        else
        {
            goodHDistance = IdealHDistance;
        }
    }

    //Movement of the camera from closer to the target or further away
	void CameraMovement()
    {
        if (StayBehindTarget)
        {
            // The Lerp factor is followSpeed * fixedDeltaTime: 5 * 0.02 closes 0.1 of the gap per
            // step. The other mode uses a fixed world diagonal offset instead.
            transform.position = Vector3.Lerp(transform.position, Target.position - Target.forward * goodHDistance + Vector3.up * IdealVDistance, followSpeed * Time.fixedDeltaTime);
        }

        else
        {
            transform.position = Vector3.Lerp(transform.position, Target.position - new Vector3(goodHDistance , -IdealVDistance, goodHDistance), followSpeed * Time.fixedDeltaTime);
        }
        // The look point blends toward a spot ahead of and above the target, pushed out by the
        // camera distance clamped to 1–10.
        transform.LookAt(Vector3.Lerp(transform.position + transform.forward * 2, Target.position + (Target.forward + Target.up) * Mathf.Clamp(Vector3.Distance(Target.position, transform.position),1f,10f), followSpeed * Time.fixedDeltaTime));
        
    }
}
