/*
 * On a hit, TakeHit counts an achievement, plays a sound and spawns an effect tinted by the
 * leaves' material at the hit point, then destroys the leaves.
 */
using UnityEngine;

public class LeavesBehaviour : MonoBehaviour
{

    public void TakeHit()
    {
        AchievementManager.instance.AddIntToAchievement(achv.oksa, 0, 1);

        AudioBank.instance.GetAudio(transform.position, ae.lehdetHuitasu);
        EffectThing fx = (EffectThing)PoolOfThings.instance.GetThing(PEffect.cubeHit003).MainScript;
        fx.Set(GetComponent<Interract>().PointOfHit, GetComponent<MeshRenderer>().materials[0].color);
        GetComponent<Collider>().enabled = false;
        Destroy(gameObject);
    }
}
