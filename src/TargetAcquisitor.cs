using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class TargetAcquisitor : MonoBehaviour {

    public float MaxTargetAngle = 50;           // target is within the front angle of the robot
    public float SphereCastRadius =0.3f;         //radius of the target raycast
    public float Range = 80;                    // range of acquisition
    public AudioClip targetAcquiredSound;

    AudioSource mySpeaker;
    private int playerlayer = StaticValues.playerLayer; // on inspector
    private int NPClayer = StaticValues.enemyLayer;
    /// <summary>
    /// New entries go to the front, so AcquireTarget tries the most recently entered robot first.
    /// </summary>
    LinkedList<GameObject> enemiesInRadar;      // Enemies that are in the acquisition radar range

    // Use this for initialization
    void Start () 
    {
        mySpeaker = GetComponent<AudioSource>();
        enemiesInRadar = new LinkedList<GameObject>();      // filled in the on collider enter and exit methods

        SphereCollider myCollider = GetComponent<SphereCollider>();
        // The sphere becomes a detection trigger whose radius equals Range, scaled by this
        // transform's scale.
        myCollider.isTrigger = true;
        myCollider.radius = Range;
    }

    void OnTriggerEnter(Collider other)
    {
        // The null check covers contacts that arrive before Start. Comparing roots ignores the
        // robot's own colliders.
        if (enemiesInRadar == null || other.isTrigger || other.transform.root == transform.root)      //ignore triggers and self
            return;
        // The layer check excludes robots on this object's layer. Contains keeps one entry per
        // robot, although each of its colliders enters.
        if ((other.transform.root.CompareTag(StaticValues.RobotTag)) && other.gameObject.layer != gameObject.layer && !enemiesInRadar.Contains(other.transform.root.gameObject))
        {                                                           //if robot and reactor is not self and not already in radar
            enemiesInRadar.AddFirst(other.transform.root.gameObject);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (!other.isTrigger && (other.transform.root.CompareTag(StaticValues.RobotTag)) && enemiesInRadar.Contains(other.transform.root.gameObject))
        {                                                          //if robot and already in radar
            enemiesInRadar.Remove(other.transform.root.gameObject);// object left the radar area so remove it
        }
    }

    public Transform AcquireTarget()
    {
        if (enemiesInRadar == null || enemiesInRadar.Count < 1)
        {
            return null;                                            // enemy is killed or left radar
        }
        LinkedListNode<GameObject> curr = enemiesInRadar.First;     // get robot in radar
        while (curr != null)
        {
           // Tries robots front to back and returns the first visible one, playing the acquired
           // sound on every acquisition.
           if (TargetVisible(curr.Value.transform))
            {
                if (mySpeaker)
                {
                    mySpeaker.PlayOneShot(targetAcquiredSound);
                }
               return curr.Value.transform;                          //Target aquired
            }
            curr = curr.Next;
        }
        return null;
    }
    /// <summary>
    /// Decides if the target is visible to this enemy AI. If there is nothing obstructing the shot and the target is in the range.
    /// </summary>
    /// <param name="target"></param>
    /// <returns> True if target is visible, false otherwise.</returns>
    public bool TargetVisible(Transform target)
    {
        // MaxTargetAngle is a half-angle: 50 gives a 100° cone ahead.
        if (Vector3.Angle(transform.forward, target.position - transform.position) <= MaxTargetAngle)
        {
            Debug.DrawRay(transform.position, target.position + target.up * StaticValues.RobotScaleOffset - transform.position);
            Ray r = new Ray(transform.position, target.position + target.up * StaticValues.RobotScaleOffset - transform.position);
            RaycastHit result;
            // The ray has no length limit. Range comes from list membership, and the first thing
            // hit must belong to the target's hierarchy.
            if (Physics.Raycast(r,out result) && result.transform.root == target && enemiesInRadar.Contains(target.gameObject))
            {
                return true;
            }
        }
        return false;
    }


}
