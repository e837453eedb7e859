/*
 * Handles a pooled physics piece. Set places it, optionally rotates it, and clears any leftover
 * motion. It then turns on gravity and simulation and kicks the piece upward with a unit impulse.
 * Deset freezes it as kinematic, restores its starting rotation and returns it to the pool. Start
 * caches components once, and OnInstantiate runs Start early so Set works on a new instance.
 */
using UnityEngine;

public class TreeHalfLodSpawn : MonoBehaviour {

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
        // Motion is zeroed first so that the only motion at launch is the upward impulse, whatever
        // state the reused body was in.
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
