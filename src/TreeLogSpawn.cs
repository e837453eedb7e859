/*
 * Launches and recycles a pooled rigidbody piece. Set positions it, optionally sets its rotation,
 * and wipes its velocities. It then enables gravity and simulation and applies a unit upward
 * impulse. Deset makes it kinematic without gravity, restores the rotation captured in Start and
 * hands it back to the pool. OnInstantiate calls Start so the components are cached before the
 * first Set.
 */
using UnityEngine;

public class TreeLogSpawn : MonoBehaviour {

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
        // Zeroing before enabling physics means only the impulse below moves the piece at launch,
        // whatever motion the reused body last had.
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
