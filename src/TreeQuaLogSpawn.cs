/*
 * Spawns and retires a pooled rigidbody piece. Set moves it to pos, optionally applies a rotation,
 * and clears its velocities. It then switches on gravity and simulation and gives one upward unit
 * impulse. Deset zeroes motion, makes the body kinematic, puts the starting rotation back and
 * returns the piece to the pool. Start caches components once; OnInstantiate runs it so Set can be
 * used at once.
 */
using UnityEngine;

public class TreeQuaLogSpawn : MonoBehaviour {

    private bool isSet = false;
    private Vector3 defaultRotation = Vector3.zero;
    private LinkOfThings myLink;
    private Rigidbody myRB;
    private Transform transform;

    void Start()
    {
        if (!isSet)
        {
            transform = gameObject.transform;
            myLink = GetComponent<LinkOfThings>();
            myRB = GetComponent<Rigidbody>();
            defaultRotation = transform.localEulerAngles;
            isSet = true;
        }
    }
    public void OnInstantiate()
    {
        Start();
    }
    public void Set(Vector3 pos, Vector3 rotation)
    {
        transform.localEulerAngles = rotation;
        Set(pos);
    }
    public void Set(Vector3 pos)
    {
        transform.position = pos;
        // Velocities are cleared first so that the impulse alone decides the launch, whatever
        // motion the pooled body held.
        myRB.velocity = Vector3.zero;
        myRB.angularVelocity = Vector3.zero;
        myRB.inertiaTensorRotation = Quaternion.identity;
        myRB.isKinematic = false;
        myRB.useGravity = true;
        myRB.AddForce(Vector3.up, ForceMode.Impulse);
    }

    public void Deset()
    {
        myRB.velocity = Vector3.zero;
        myRB.angularVelocity = Vector3.zero;
        myRB.inertiaTensorRotation = Quaternion.identity;
        myRB.isKinematic = true;
        myRB.useGravity = false;
        transform.localEulerAngles = defaultRotation;
        myLink.ReturnToPool();
    }
}
