/*
 * Plays a ground-hit sound when this part touches the object named Terrain, and counts an
 * achievement when the player touches it while the tree still has HP.
 */
using UnityEngine;


public class MasterLeaf : MonoBehaviour
{
    public TreeBehaviour myMain;

    void OnTriggerEnter(Collider colleisson)
    {    
        if(colleisson.gameObject.name == "Terrain")
        {            
            AudioBank.instance.GetAudio(colleisson.transform.position, ae.puuHitGround);
        }
        else
        {            
            if(colleisson.attachedRigidbody != null && colleisson.attachedRigidbody.name == "Player" && myMain.myHP > 0)
            {
                AchievementManager.instance.AddIntToAchievement(achv.latva, 0, 1);
            }
        }
    }
}
