/*
 * Turns touches into robot movement and aim, and forwards fire-button calls. A touch that began on
 * the left half of the screen moves the robot by its total drag from the start point, and stops it
 * when lifted. A touch that began on the right half rotates the robot by its per-frame horizontal
 * delta times AimSensitivity. Update keeps looking for the robot until a RobotMotion is found,
 * preferring the one on the player layer.
 */
using System.Collections.Generic;
using UnityEngine;

public class InputHandler : MonoBehaviour
{
    RobotMotion myMov;
    RobotShooting myShooter;
    Vector3 startPos;
    Dictionary<int, Vector2> TouchStartPos;
    public float AimSensitivity = 0.15f;


    void Start()
    {
        TouchStartPos = new Dictionary<int, Vector2>();
        // Sensitivity is read once here, so a value saved through MainMenu.SetSensitivity takes
        // effect the next time this component starts.
        AimSensitivity = PlayerPrefs.GetFloat(StaticValues.SensitivityStr, 0.15f);
    }

    void Update()
    {
        if (!myMov)
        {
            AssignValues();
        }
        GetFingerMovement();

    }

    void GetFingerMovement()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            if (touch.phase == TouchPhase.Began)
            {
                // Start positions are kept by fingerId; a finger with none reads zero.
                TouchStartPos[touch.fingerId] = touch.position;
            }
            if (touch.phase == TouchPhase.Moved)
            {
                // Example: a touch that started at (100, 200) and is now at (160, 180) calls
                // Move(60, -20), the whole drag and not the per-frame delta.
                Vector2 delPos = touch.position - TouchStartPos.GetValueOrDefault(touch.fingerId);
                if ((Screen.width * 0.5f) > TouchStartPos.GetValueOrDefault(touch.fingerId).x)
                {
                    myMov.Move((int)delPos.x, (int)delPos.y);
                }
                else
                {
                    // Example: a horizontal delta of 20 with the default 0.15 rotates by 3.
                    myMov.Rotate(touch.deltaPosition.x * AimSensitivity);
                }
            }
            if (touch.phase == TouchPhase.Ended)
            {
                // Only a touch that started on the left half stops movement; lifting an aiming
                // finger leaves motion unchanged.
                if ((Screen.width * 0.5f) > TouchStartPos.GetValueOrDefault(touch.fingerId).x)
                {
                    myMov.Move(0, 0);
                }
            }
        }
    }

    void AssignValues()
    {
        GameObject[] gos = GameObject.FindGameObjectsWithTag(StaticValues.RobotTag);
        // If no robot is on the player layer, the first tagged robot is used.
        int playerInd = 0;
        for (int i = 0; i < gos.Length; i++)
        {
            if (gos[i].layer == StaticValues.playerLayer)
            {
                playerInd = i;
                break;

            }
        }
        // With no robots found, both references stay null and the search repeats next frame.
        if (gos.Length > 0)
        {
            myMov = gos[playerInd].GetComponent<RobotMotion>();
            myShooter = gos[playerInd].GetComponent<RobotShooting>();
        }
    }

    public void FireGun(bool start)
    {
        if (!myShooter)
            return;
        if (start)
        {
            myShooter.StartFiring();
        }
        else
        {
            myShooter.StopFiring();
        }
    }
    public void FireMissile()
    {
        myShooter.FireSecondary();
    }
}
