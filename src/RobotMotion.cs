using UnityEngine;

/// <summary>
/// Moves the robot through its Rigidbody like a virtual stick, and turns it.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class RobotMotion : MonoBehaviour
{
    public float MaxSpeed = 10;
    /// <summary>
    /// Stick offset in pixels that gives the top speed.
    /// </summary>
    public float FullSpeedOffset = 200;

    private Rigidbody body;
    private Vector2 stick;

    void Start()
    {
        body = GetComponent<Rigidbody>();
    }

    /// <summary>
    /// Runs with physics so the camera follows a physics-driven target.
    /// </summary>
    void FixedUpdate()
    {
        // Speed grows with the offset up to MaxSpeed at FullSpeedOffset pixels.
        body.velocity = (transform.right * stick.x + transform.forward * stick.y) * (MaxSpeed / Mathf.Max(stick.magnitude, FullSpeedOffset));
    }

    /// <summary>
    /// Takes the finger's offset in pixels from where it landed; Move(0, 0) stops.
    /// </summary>
    public void Move(int x, int y)
    {
        stick = new Vector2(x, y);
    }
    public void Rotate(float degrees)
    {
        transform.Rotate(0, degrees, 0);
    }
}
