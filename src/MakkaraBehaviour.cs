/*
 * Makes an edible item. OnBegin plays the eating sound and adds hpAmount to the local player's
 * health. OnEnd spawns a gray effect, empties the holding hand and destroys the item.
 */
using UnityEngine;

public class MakkaraBehaviour : MonoBehaviour {
	public float hpAmount = 10;

	public void OnBegin()
	{
		AudioBank.instance.GetAudio (transform.position,ae.syaminen);
		ClientManager.instance.myManager.AddHP(hpAmount);
		
	}
	public void OnEnd()
	{
		
		EffectThing et = (EffectThing)PoolOfThings.instance.GetThing (PEffect.cubeHit003).MainScript;
		et.Set(transform.position, Color.gray);
		GetComponent<Item> ().CurHand.WieldItem = null;
		Destroy (gameObject);
	}
}
