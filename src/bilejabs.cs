/*
 * Drives a character that sways while it is alive with intact legs, makes comment or hurt sounds
 * on a timer, and can die, explode or lose its legs. Death and a broken leg both shorten the
 * capsule collider to bodyWTF and free the rigidbody so it falls. Fatal and Xplode add pooled
 * blood effects.
 */
using UnityEngine;

public class bilejabs : MonoBehaviour
{
    public Transform targetRot;

    private Vector2 tempVec;

    private float dir;

    public float rotSpeedy;
    public float rotChangeSpeed;

    private float speedyStep;
    private int speedyDir = 1;

    private bool legDamaged;
    private bool isDead;
    private bool isHurt;

    public float commentTime;
    private float commentTimer;

    public CapsuleCollider bodyCol;
    /// <summary>
    /// x is the collider height and y the collider center height used after a fall.
    /// </summary>
    public Vector2 bodyWTF;

    public GameObject maggara;

    public bool LegDamaged { get => legDamaged; set => legDamaged = value; }
    public bool IsDead 
    {
        get => isDead;
        set
        {
            // The counts, sounds and fall run only while the character is not yet dead, so setting
            // this to true twice adds the counts once.
            if (!IsDead)
            {
                AchievementManager.instance.AddIntToAchievement(achv.murder, 0, 1);
                AchievementManager.instance.AddIntToAchievement(achv.serial, 0, 1);
                AudioBank.instance.GetAudio(transform.position, ae.bileHurt);
                AudioBank.instance.GetAudio(transform.position, ae.bileDies);

                bodyCol.height = bodyWTF.x;
                bodyCol.center = new Vector3(bodyCol.center.x, bodyWTF.y, bodyCol.center.z);

                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None; 
                GetComponent<Rigidbody>().useGravity = true;
            }

            isDead = value;
        }
    }
    public bool IsHurt { get => isHurt; set => isHurt = value; }

    void Start()
    {
        dir = UnityEngine.Random.Range(0f, 360f);
        // Random start phases keep several of these characters from swaying in step.
        speedyStep = UnityEngine.Random.Range(0f, 1f);

        commentTimer = UnityEngine.Random.Range(0f, commentTime);
    }

    void Update()
    {
        if (!IsDead)
        {
            if (!LegDamaged)
            {
                // speedyStep ping-pongs between 0 and 1, taking 1 / rotChangeSpeed seconds each
                // way, so the turning speed of the sway rises and falls.
                speedyStep += Time.deltaTime * speedyDir * rotChangeSpeed;

                if (speedyDir > 0 && speedyStep >= 1)
                {
                    speedyStep = 1;
                    speedyDir = -1;
                }
                else if (speedyDir < 0 && speedyStep <= 0)
                {
                    speedyStep = 0;
                    speedyDir = 1;
                }

                dir += Time.deltaTime * rotSpeedy * speedyStep;

                // Turns the angle into an 8-degree tilt on x and z; dir 90 gives (0, 8), a pure z
                // tilt.
                tempVec = DegreetoVector2(dir) * 8;

                targetRot.localEulerAngles = new Vector3(tempVec.x, 0, tempVec.y);
            }

            // Normalized so that it reaches 1 after commentTime seconds; with commentTime 4, a
            // sound plays about every 4 seconds.
            commentTimer += Time.deltaTime / commentTime;

            if (commentTimer >= 1)
            {
                commentTimer = 0;

                if (IsHurt)
                {
                    AudioBank.instance.GetAudio(transform.position, ae.bileHurt);
                }
                else
                {
                    AudioBank.instance.GetAudio(transform.position, ae.bileComment);
                }
            }
        }
    }

    Vector2 DegreetoVector2(float degree)
    {
        return RadianToVector2(degree * Mathf.Deg2Rad);
    }

    Vector2 RadianToVector2(float radian)
    {
        return new Vector2(Mathf.Cos(radian), Mathf.Sin(radian));
    }

    public void Xplode()
    {
        AchievementManager.instance.AddIntToAchievement(achv.lure, 0, 1);
        AudioBank.instance.GetAudio(transform.position, ae.bileHurt);
        AudioBank.instance.GetAudio(transform.position, ae.bileDies);
        EffectThing temp = (EffectThing)PoolOfThings.instance.GetThing(PEffect.blood1).MainScript;
        temp.Set(transform.position);
        EffectThing temp2 = (EffectThing)PoolOfThings.instance.GetThing(PEffect.blood2).MainScript;
        temp2.Set(transform.position);

        EffectThing temp3 = (EffectThing)PoolOfThings.instance.GetThing(PEffect.blood1).MainScript;
        // The second pair of effects uses a larger start size of 0.24.
        temp3.MyEff.startSize = 0.24F;
        temp3.Set(transform.position);
        EffectThing temp4 = (EffectThing)PoolOfThings.instance.GetThing(PEffect.blood2).MainScript;
        temp4.MyEff.startSize = 0.24F;
        temp4.Set(transform.position);

        for (int i = 0; i < 10; i++)
        {
            Instantiate(maggara, transform.position, Quaternion.identity);
        }

        // Unparents the object first; Destroy itself takes effect at the end of the frame.
        transform.parent = null;
        Destroy(gameObject);
    }

    public void Fatal()
    {
        EffectThing temp = (EffectThing)PoolOfThings.instance.GetThing(PEffect.blood1).MainScript;
        temp.MyEff.startSize = 0.14f;
        temp.Set(transform.position);
        EffectThing temp2 = (EffectThing)PoolOfThings.instance.GetThing(PEffect.blood2).MainScript;
        temp2.MyEff.startSize = 0.14f;
        temp2.Set(transform.position);


        // The setter does the achievement counts, the sounds and the fall.
        IsDead = true;
    }

    public void BreakLeg()
    {
        // Stops the sway in Update but keeps the comments going; unlike death, it adds no counts
        // or sounds.
        LegDamaged = true;

        bodyCol.height = bodyWTF.x;
        bodyCol.center = new Vector3(bodyCol.center.x, bodyWTF.y, bodyCol.center.z);

        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        GetComponent<Rigidbody>().useGravity = true;
    }
}
