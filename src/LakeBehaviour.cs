/*
 * Handles a lake: FillThing lets the interacting item run its first custom event, and trigger
 * entry and exit play splash sounds, with a dive-height achievement for a crouching player.
 */
using UnityEngine;

public class LakeBehaviour : MonoBehaviour
{

    Interract myInterract;

	void Start ()
    {
        myInterract = GetComponent<Interract>();
	}

    public void FillThing()
    {
        EffectThing fx = (EffectThing)PoolOfThings.instance.GetThing(PEffect.cubeHit003).MainScript;
        fx.Set(GetComponent<Interract>().PointOfHit, Color.blue);

        myInterract.CurInterractor.customEvent[0].Invoke();
    }

    void OnTriggerEnter(Collider colleisson)
    {
        // Thrown exceptions serve as fall-through: a tree, then leaves, get the huge splash, and
        // anything else, or any failure, gets the normal one.
        try
        {
            if (colleisson.gameObject.GetComponent<TreeBehaviour>())
            {
                AudioBank.instance.GetAudio(colleisson.transform.position, ae.vesiCollisionHuge);
            }
            else throw new System.Exception();
        }
        catch
        {
            try
            {
                if (colleisson.gameObject.GetComponent<LeavesBehaviour>())
                {
                    AudioBank.instance.GetAudio(colleisson.transform.position, ae.vesiCollisionHuge);
                }
                else throw new System.Exception();
            }
            catch
            {
                AudioBank.instance.GetAudio(colleisson.transform.position, ae.vesiCollision);
            }
        }

        // Entering while crouched scores the drop from the stored jump height to the lake's
        // height, then clears that height so it counts once.
        if(colleisson.attachedRigidbody.name == "Player")
        {
            PlayerManager pM = colleisson.attachedRigidbody.GetComponent<PlayerManager>();
            if (pM.control.IsCroaching)
            {
                AchievementManager.instance.CompareFloatAchievemet(achv.pommi, 0, pM.JumpHeight - transform.position.y);
                pM.JumpHeight = 0;
            }
        }
    }

    void OnTriggerExit(Collider colleisson)
    {
        AudioBank.instance.GetAudio(colleisson.transform.position, ae.vesiCollision);
    }

    
}
