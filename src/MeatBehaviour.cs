/*
 * Handles a body part that can be hit: Kiroo reacts to a hit that leaves it attached, while
 * CutOff, also reached through BreakLeg, spills blood, either fires fatalEvent or marks the owner
 * hurt, and detaches the part as a free physics body. The owner is myManA or myManB, and myManA is
 * checked first.
 */
using UnityEngine;

public class MeatBehaviour : MonoBehaviour
{
    public bool fatal;
    public UnityEngine.Events.UnityEvent fatalEvent;
    public saunaman myManA;
    public bilejabs myManB;

    Transform transform;

    Interract myI;

    public ParticleSystem[] myBloods;

    // Use this for initialization
    void Start ()
    {
        // This field hides the inherited transform and is only filled from Start onward.
        transform = this.gameObject.transform;
        myI = GetComponent<Interract>();
    }

    public void BreakLeg()
    {
        if (myManB)
        {
            myManB.BreakLeg();
        }
        CutOff();

        // Unity defers the Destroy inside CutOff to the end of the frame, so this line still runs
        // and makes the part collide solidly.
        GetComponent<SphereCollider>().isTrigger = false;
    }

    public void CutOff()
    {
        EffectThing myFX = (EffectThing)PoolOfThings.instance.GetThing(PEffect.blood1).MainScript;
        myFX.Set(myI.PointOfHit);

        myFX = (EffectThing)PoolOfThings.instance.GetThing(PEffect.blood2).MainScript;
        myFX.Set(myI.PointOfHit);

        for (int i = 0; i < myBloods.Length; i++){
            myBloods[i].Play();
        }        

        // A fatal part fires its event instead of the hurt reaction.
        if (fatal)
        {
            fatalEvent.Invoke();
        }
        else
        {
            if (myManA)
            {
                // Dead owners get no hurt sound or flag.
                if (!myManA.IsDead)
                {
                    AudioBank.instance.GetAudio(transform.position, ae.saunaJampHurt);
                    myManA.IsHurt = true;
                }
            }
            else if (myManB)
            {
                if (!myManB.IsDead)
                {
                    AudioBank.instance.GetAudio(transform.position, ae.bileHurt);
                    myManB.IsHurt = true;
                }
            }
        }



        // Unparented with gravity on, the part falls on its own; removing Interract, the capsule
        // collider and this script stops further hits from reaching it.
        transform.parent = null;
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Rigidbody>().useGravity = true;
        Destroy(GetComponent<Interract>());
        Destroy(GetComponent<CapsuleCollider>());

        Destroy(this);
    }

    public void Kiroo()
    {
        if (myManA)
        {
            if(!myManA.IsDead)
            { 
                // Both branches play the same curse sound; only a hit from items.luoti adds blood
                // and marks the owner hurt.
                if (myI.CurInterractor.myType != items.luoti)
                {
                    AudioBank.instance.GetAudio(transform.position, ae.saunaJampKiroo);
                }
                else
                {
                    AudioBank.instance.GetAudio(transform.position, ae.saunaJampKiroo);

                    EffectThing myFX = (EffectThing)PoolOfThings.instance.GetThing(PEffect.blood1).MainScript;
                    myFX.Set(myI.PointOfHit);

                    myFX = (EffectThing)PoolOfThings.instance.GetThing(PEffect.blood2).MainScript;
                    myFX.Set(myI.PointOfHit);
                    myManA.IsHurt = true;
                }
            }
        }
        else if (myManB)
        {
            if (!myManB.IsDead)
            {
                if (myI.CurInterractor.myType != items.luoti)
                {
                    AudioBank.instance.GetAudio(transform.position, ae.bileKiroo);
                }
                else
                {
                    AudioBank.instance.GetAudio(transform.position, ae.bileKiroo);

                    EffectThing myFX = (EffectThing)PoolOfThings.instance.GetThing(PEffect.blood1).MainScript;
                    myFX.Set(myI.PointOfHit);

                    myFX = (EffectThing)PoolOfThings.instance.GetThing(PEffect.blood2).MainScript;
                    myFX.Set(myI.PointOfHit);
                    myManB.IsHurt = true;
                }
            }
        }
    }

}
