/*
 * Turns the object to face against its rigidbody's velocity each frame, skipping frames with zero
 * velocity, where LookRotation has no direction.
 */
using UnityEngine;

public class WaterDirection : MonoBehaviour
{
    public Rigidbody myRB;

    Transform transform;

    void Start()
    {
        transform = gameObject.transform;
    }

    public void OnInstantiate()
    {
        Start();
    }

    void Update()
    {
        if (myRB.velocity != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(-myRB.velocity);
        }
    }
}
