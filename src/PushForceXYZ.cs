/*
 * Drives a Rigidbody's velocity from a stored force that decays toward zero on each axis. AddForce
 * adds to the force, clamps each axis to ±hardCap and records each axis's sign in dir. Update then
 * shrinks every nonzero axis by antiForce per second against that sign and writes the result
 * straight into the velocity. Stop clears the force but leaves the last velocity; End also zeroes
 * the velocity.
 */
using UnityEngine;

public class PushForceXYZ : MonoBehaviour {

    public Vector3 antiForce = Vector3.one, hardCap = Vector3.one;

    private Vector3 force = Vector3.zero;
    private Vector3 dir = Vector3.zero;
    private Rigidbody myRB;

    void Start()
    {
        myRB = GetComponent<Rigidbody>();
    }

    void Update()
    {
        // Once every axis reaches zero, the velocity is no longer overwritten.
        if(force != Vector3.zero)
        {
            if (force.x != 0)
            {
                // Subtracting antiForce times the sign moves the axis toward zero, and the checks
                // stop it from crossing. For example, force.x 2 with antiForce.x 4 reaches 0 after
                // half a second and stays there.
                force.x -= Time.deltaTime * antiForce.x * dir.x;
                if (force.x <= 0 && dir.x > 0)
                {
                    force.x = 0;
                }
                else if (force.x >= 0 && dir.x < 0)
                {
                    force.x = 0;
                }
            }
            if (force.y != 0)
            {
                force.y -= Time.deltaTime * antiForce.y * dir.y;
                if (force.y <= 0 && dir.y > 0)
                {
                    force.y = 0;
                }
                else if (force.y >= 0 && dir.y < 0)
                {
                    force.y = 0;
                }
            }
            if (force.z != 0)
            {
                force.z -= Time.deltaTime * antiForce.z * dir.z;
                if (force.z <= 0 && dir.z > 0)
                {
                    force.z = 0;
                }
                else if (force.z >= 0 && dir.z < 0)
                {
                    force.z = 0;
                }
            }
            myRB.velocity = force;
        }
    }

    public void AddForce(Vector3 amount)
    {
        force += amount;

        // For example, force.x 3 plus an amount of 4 with hardCap.x 5 clamps to 5 and sets dir.x
        // to 1. A sum of exactly 0 sets dir.x to 0.
        if (force.x > 0)
        {
            dir.x = 1;
            if (force.x >= hardCap.x)
            {
                force.x = hardCap.x;
            }
        }
        else if (force.x < 0)
        {
            dir.x = -1;
            if (force.x <= -hardCap.x)
            {
                force.x = -hardCap.x;
            }
        }
        else dir.x = 0;

        if (force.y > 0)
        {
            dir.y = 1;
            if (force.y >= hardCap.y)
            {
                force.y = hardCap.y;
            }
        }
        else if (force.y < 0)
        {
            dir.y = -1;
            if (force.y <= -hardCap.y)
            {
                force.y = -hardCap.y;
            }
        }
        else dir.y = 0;

        if (force.z > 0)
        {
            dir.z = 1;
            if (force.z >= hardCap.z)
            {
                force.z = hardCap.z;
            }
        }
        else if (force.z < 0)
        {
            dir.z = -1;
            if (force.z <= -hardCap.z)
            {
                force.z = -hardCap.z;
            }
        }
        else dir.z = 0;
    }

    public Vector3 GetForce() { return force; }
    /// <summary>
    /// dir is left unchanged here, so decay follows the signs from the last AddForce.
    /// </summary>
    public void SetForce(Vector3 value) { force = value; }
    public void Stop() { force = Vector3.zero; }
    public void End()
    {
        force = Vector3.zero;
        myRB.velocity = force;
    }
}
