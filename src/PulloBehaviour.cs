/*
 * Makes a drinkable item. OnBegin counts an achievement, plays the drinking sound and adds
 * drunknessAmount to the local player. OnEnd spawns a cyan effect, empties the hand and destroys
 * the bottle.
 */
using UnityEngine;

public class PulloBehaviour : MonoBehaviour {
	public float drunknessAmount = 10;

	public void OnBegin()
	{
		AchievementManager.instance.AddIntToAchievement (achv.juoma, 0, 1);
		AudioBank.instance.GetAudio (transform.position,ae.juaminen);
		ClientManager.instance.myManager.AddDrunkness(drunknessAmount);

	}
	public void OnEnd()
	{

		EffectThing et = (EffectThing)PoolOfThings.instance.GetThing (PEffect.cubeHit003).MainScript;
		et.Set(transform.position, Color.cyan);
		GetComponent<Item> ().CurHand.WieldItem = null;
		Destroy (gameObject);
	}
}
