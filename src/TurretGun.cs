/*
 * Aims a child Gun at the target held by the TargetAcquisitor and fires it every frame while a
 * target is held. The target is reacquired when it is missing or no longer visible. Aiming adds
 * RobotScaleOffset along the target's up axis, the same point the radar raycasts toward.
 */
using UnityEngine;


[RequireComponent(typeof(TargetAcquisitor))]
public class TurretGun : MonoBehaviour
{
    Gun myGun;
    TargetAcquisitor myRadar;
    Transform Target;
    // Use this for initialization
    void Start()
    {
        myGun = GetComponentInChildren<Gun>();
        myRadar = GetComponent<TargetAcquisitor>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (myRadar)
        {
            if (Target == null)
            {
                Target = myRadar.AcquireTarget();
            }
            else if (!myRadar.TargetVisible(Target))
            {
                Target = myRadar.AcquireTarget();
            }
        }
        if (Target)
        {
            myGun.transform.LookAt(Target.position + Target.up * StaticValues.RobotScaleOffset);
            myGun.Shoot();
        }
	}
}
