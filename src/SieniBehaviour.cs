/*
 * Makes an edible mushroom. OnBegin counts an achievement, plays the eating sound and adds
 * sieninessAmount to the local player. OnEnd spawns a red effect, empties the hand and destroys
 * the item.
 */
using UnityEngine;

public class SieniBehaviour : MonoBehaviour {
	public float sieninessAmount = 10;
	public void OnBegin()
	{
		AchievementManager.instance.AddIntToAchievement (achv.shroom, 0, 1);
		AudioBank.instance.GetAudio (transform.position,ae.syoSieni);
		ClientManager.instance.myManager.AddSieniness(sieninessAmount);
	}
	public void OnEnd()
	{
		
		EffectThing et = (EffectThing)PoolOfThings.instance.GetThing (PEffect.cubeHit003).MainScript;
		et.Set(transform.position, Color.red);
		GetComponent<Item> ().CurHand.WieldItem = null;
		Destroy (gameObject);
	}
}
