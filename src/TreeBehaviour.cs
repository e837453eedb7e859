/*
 * Models a tree that takes hits: each hit subtracts the hitter's damage, the tree falls over once
 * HP reaches 0, and it breaks into ten pooled logs once HP sinks to -myRipHp, after which it is
 * destroyed.
 */
using UnityEngine;

public class TreeBehaviour : MonoBehaviour
{
    public Interract myI;

    public int myHP = 10;
    public int myRipHp = 10;

    Rigidbody myRB;

    Transform transform;

    public bool allowRandomize = true;

	// Use this for initialization
	void Start ()
    {
        transform = this.gameObject.transform;
        myI = GetComponent<Interract>();
        myRB = GetComponent<Rigidbody>();

        // Random yaw and a uniform scale from 0.5 to 1.5 vary each tree.
        if (allowRandomize)
        {
            Vector3 tempR = transform.localEulerAngles;
            tempR.y = Random.Range(0f, 360f);
            transform.localEulerAngles = tempR;

            float sizer = Random.Range(0.5f, 1.5f);
            transform.localScale = new Vector3(transform.localScale.x * sizer, transform.localScale.y * sizer, transform.localScale.z * sizer);
        }
    }
	
	

	// Update is called once per frame
	void Update ()
    {
	
	}

    public void TakeHit()
    {
        myHP -= myI.CurInterractor.damage;
        EffectThing fx = (EffectThing)PoolOfThings.instance.GetThing(PEffect.cubeHit003).MainScript;
        fx.Set(GetComponent<Interract>().PointOfHit, GetComponent<MeshRenderer>().materials[0].color);

        AudioBank.instance.GetAudio(transform.position, ae.puuHitAxe);

        // Falling runs once, since it turns the kinematic flag off; the tree is tipped to -60
        // degrees on x and turned to the yaw of the hitter's ParentMainTransform.
        if (myHP <= 0 && myRB.isKinematic)
        {
            EffectThing fx2 = (EffectThing)PoolOfThings.instance.GetThing(PEffect.cubeHit004).MainScript;
            fx2.Set(transform.position, new Vector3(90, 0, 0), GetComponent<MeshRenderer>().materials[0].color);
            fx = (EffectThing)PoolOfThings.instance.GetThing(PEffect.cubeHit003).MainScript;
            fx.Set(transform.position, GetComponent<MeshRenderer>().materials[0].color);
            AudioBank.instance.GetAudio(transform.position, ae.puuBreak);
            if(myI.CurInterractor.myType == items.kirves)
            {
                AchievementManager.instance.AddIntToAchievement(achv.metsuri, 0, 1);
                AchievementManager.instance.AddIntToAchievement(achv.metsakato, 0, 1);
            }

            myRB.isKinematic = false;
            transform.localEulerAngles = new Vector3(-60, myI.CurInterractor.ParentMainTransform.localEulerAngles.y, 0);
        }

        // With 10 HP, 10 rip HP and damage 4, hits leave 6, 2, -2 (falls), -6, -10 (breaks); one
        // big hit can do both in the same call.
        if(myHP <= -myRipHp)
        {
            AudioBank.instance.GetAudio(transform.position, ae.puuInPieces);

            for (int i = 0; i < 10; i++)
            {
                TreeLogSpawn myLog = (TreeLogSpawn)PoolOfThings.instance.GetThing(AssortedThings.logSpawn).MainScript;
                // Logs are laid 5 units apart along the tree's forward axis.
                myLog.Set(transform.position + transform.forward * i * 5, transform.localEulerAngles);
            }

            Destroy(gameObject);
        }

    }
}
