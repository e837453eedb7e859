/*
 * Adds 1 to int slot 0 of the chosen achievement when a body whose object is named Player enters
 * this trigger.
 */
using UnityEngine;

public class AchievementEnter : MonoBehaviour
{
    public achv achviement;

    void OnTriggerEnter(Collider colleisson)
    {
        if(colleisson.attachedRigidbody != null && colleisson.attachedRigidbody.name == "Player")
        {
            AchievementManager.instance.AddIntToAchievement(achviement, 0, 1);
        }
    }
}
