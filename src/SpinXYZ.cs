/*
 * Gives an object a decaying spin on each local axis. AddSpin adds to a per-axis angular velocity
 * in degrees per second, clamps each axis to plus or minus hardCap and records its sign in dir.
 * Update then pulls each axis toward zero by antiSpin per second and rotates by what is left,
 * stopping at zero rather than reversing. Stop halts the spin where it is, while End also restores
 * the local rotation captured in Start.
 */
using UnityEngine;

public class SpinXYZ : MonoBehaviour
{
    public Vector3 antiSpin = Vector3.one;
    public Vector3 hardCap = Vector3.one;

    private Vector3 spin = Vector3.zero;
    /// <summary>
    /// Sign of each spin axis as set by the last AddSpin: 1, -1 or 0. Update subtracts antiSpin
    /// times this sign, so the magnitude always shrinks.
    /// </summary>
    private Vector3 dir = Vector3.zero;

    Vector3 defaultLocalEulerAngles;
    /// <summary>
    /// Hides the inherited transform and is only filled in Start, so End needs Start to have run.
    /// </summary>
    Transform transform;

    void Start()
    {
        transform = gameObject.transform;
        defaultLocalEulerAngles = transform.localEulerAngles;
    }

    void Update()
    {
        if(spin != Vector3.zero)
        {
            if(spin.x != 0)
            {
                // Example: spin.x 90, antiSpin.x 30, dir.x 1 and deltaTime 0.5 give 75; a step
                // that would cross zero is clamped to 0 by the checks below.
                spin.x -= Time.deltaTime * antiSpin.x * dir.x;
                if(spin.x <= 0 && dir.x > 0)
                {
                    spin.x = 0;
                }
                else if (spin.x >= 0 && dir.x < 0)
                {
                    spin.x = 0;
                }
            }

            if (spin.y != 0)
            {
                spin.y -= Time.deltaTime * antiSpin.y * dir.y;
                if (spin.y <= 0 && dir.y > 0)
                {
                    spin.y = 0;
                }
                else if (spin.y >= 0 && dir.y < 0)
                {
                    spin.y = 0;
                }
            }

            if (spin.z != 0)
            {
                spin.z -= Time.deltaTime * antiSpin.z * dir.z;
                if (spin.z <= 0 && dir.z > 0)
                {
                    spin.z = 0;
                }
                else if (spin.z >= 0 && dir.z < 0)
                {
                    spin.z = 0;
                }
            }
            transform.Rotate(spin * Time.deltaTime);
        }
    }

    public void AddSpin(Vector3 amount)
    {
        spin += amount;

        if (spin.x > 0)
        {
            dir.x = 1;
            // Example: with hardCap.x 360, a spin.x of 300 plus an added 100 becomes 360.
            if (spin.x >= hardCap.x)
            {
                spin.x = hardCap.x;
            }
        }
        else if (spin.x < 0)
        {
            dir.x = -1;
            if (spin.x <= -hardCap.x)
            {
                spin.x = -hardCap.x;
            }
        }
        else
        {
            dir.x = 0;
        }

        if (spin.y > 0)
        {
            dir.y = 1;
            if (spin.y >= hardCap.y)
            {
                spin.y = hardCap.y;
            }
        }
        else if (spin.y < 0)
        {
            dir.y = -1;
            if (spin.y <= -hardCap.y)
            {
                spin.y = -hardCap.y;
            }
        }
        else
        {
            dir.y = 0;
        }

        if (spin.z > 0)
        {
            dir.z = 1;
            if (spin.z >= hardCap.z)
            {
                spin.z = hardCap.z;
            }
        }
        else if (spin.z < 0)
        {
            dir.z = -1;
            if (spin.z <= -hardCap.z)
            {
                spin.z = -hardCap.z;
            }
        }
        else
        {
            dir.z = 0;
        }
    }
    public Vector3 GetSpin()
    {
        return spin;
    }

    public void Stop()
    {
        spin = Vector3.zero;
    }

    public void End()
    {
        spin = Vector3.zero;
        transform.localEulerAngles = defaultLocalEulerAngles;
    }
}
