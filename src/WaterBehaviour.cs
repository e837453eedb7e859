/*
 * Runs one pooled water projectile. Set launches it with an impulse and starts the flight
 * particles. The first trigger contact stops them, plays the splash, passes the hit to an
 * Interract component or plays a ground sound, and freezes the body. Update waits for the splash
 * to end, then Deset clears the physics state and returns the object to its pool.
 */
using UnityEngine;

public class WaterBehaviour : MonoBehaviour
{
    public ParticleSystem main, trail, splash;

    Rigidbody myRB;
    bool isSet;
    LinkOfThings myLink;
    Transform transform;
    bool isHit;

    Item myI;
    public WaterDirection myDir;
    Collider myCol;


    void Start()
    {
        if (!isSet)
        {
            transform = gameObject.transform;
            myRB = GetComponent<Rigidbody>();

            myLink = GetComponent<LinkOfThings>();
            myI = GetComponent<Item>();

            myCol = GetComponent<Collider>();

            myDir.OnInstantiate();
        }
    }

    /// <summary>
    /// Lets the pool cache the components before the first Set, which needs them even if Start has
    /// not run yet.
    /// </summary>
    public void OnInstantiate()
    {
        Start();
    }

    public void Set(Vector3 position, Vector3 force)
    {
        isHit = false;
        myCol.enabled = true;
        myDir.enabled = true;
        transform.localEulerAngles = Vector3.zero;

        

        transform.position = position;
        
        myRB.isKinematic = false;
        myRB.AddForce(force, ForceMode.Impulse);

        main.Play();
        trail.Play();

        splash.Stop();
    }

    void Update()
    {
        if (isHit && !splash.isPlaying)
        {
            Deset();
        }
    }

    private void OnTriggerEnter(Collider colleisson)
    {
        // While the splash plays, further contacts are ignored, so each flight registers one hit.
        if (!splash.isPlaying)
        {
            main.Stop();
            trail.Stop();
            splash.Play();

            try
            {
                // Throws when the collider has no Interract component, and the catch plays the
                // ground hit sound instead.
                colleisson.GetComponent<Interract>().TryInteraction(myI, myI.solidCol, transform.position);
            }
            catch
            {
                AudioBank.instance.GetAudio(transform.position, ae.vesiHitGround);
            }

            myRB.isKinematic = true;
            isHit = true;
        }
    }

    private void Deset()
    {
        // Cleared first so that Update does not call Deset again; velocities are zeroed before the
        // body is made kinematic.
        isHit = false;
        myCol.enabled = false;
        myDir.enabled = false;

        myRB.velocity = Vector3.zero;
        myRB.angularVelocity = Vector3.zero;
        myRB.inertiaTensorRotation = Quaternion.identity;
        myRB.isKinematic = true;

        transform.localEulerAngles = Vector3.zero;
        myLink.ReturnToPool();
    }
}
