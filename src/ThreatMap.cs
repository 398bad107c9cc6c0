/*
 * Shows one map marker per enemy robot, rotated to point at that enemy relative to the player's
 * facing. Start waits one frame, then splits the tagged robots by layer into enemies and the
 * player. It reuses threatTmp as the first marker and clones the rest, so each marker shares its
 * index with its enemy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ThreatMap : MonoBehaviour
{

    public GameObject threatTmp;
    GameObject[] AllEnemies;
    RectTransform[] MapEnemies;
    Transform PlayerTransform;

    // Use this for initialization
    IEnumerator Start()
    {
        yield return null;
        GameObject[] AllRobots = GameObject.FindGameObjectsWithTag(StaticValues.RobotTag);
        // One slot fewer than the tagged robots, leaving room for every robot except the player.
        AllEnemies = new GameObject[AllRobots.Length - 1];
        int enemyInd = 0;
        for(int i = 0; i < AllRobots.Length; i++)
        {
            if (AllRobots[i].layer == StaticValues.enemyLayer)
            {
                AllEnemies[enemyInd++] = AllRobots[i];
            }  
            else if (AllRobots[i].layer == StaticValues.playerLayer)
            {
                PlayerTransform = AllRobots[i].transform;
            }
        }

        MapEnemies = new RectTransform[AllEnemies.Length]; 
        MapEnemies[0] = threatTmp.GetComponent<RectTransform>();
        for (int i = 1 ; i < AllEnemies.Length; i++)
        {
           MapEnemies[i] = Instantiate(threatTmp,transform).GetComponent<RectTransform>();
        }
        
    }
	
	// Update is called once per frame
	void Update () {
        if (MapEnemies == null)
            return;

        for (int i = 0; i < MapEnemies.Length; i++)
        {
            // The angle from the player's forward takes its sign from the side of the player the
            // enemy lies on, then is negated; an enemy directly to the right gives -90.
            MapEnemies[i].rotation = Quaternion.Euler(new Vector3(0, 0, -Mathf.Sign(Vector3.Dot(PlayerTransform.right, (AllEnemies[i].transform.position - PlayerTransform.position)))* Vector3.Angle(PlayerTransform.forward,(AllEnemies[i].transform.position - PlayerTransform.position))));
        }
	}
}
