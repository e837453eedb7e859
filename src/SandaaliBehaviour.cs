/*
 * Makes a throwable item. OnEnd reads the facing of the holding player's rayer, releases the item
 * from the hand and applies an impulse of force.x along that facing plus force.y upward.
 */
using UnityEngine;

public class SandaaliBehaviour : MonoBehaviour {
	public Vector2 force = Vector2.one;

	public void OnEnd()
	{
		Vector3 forw = GetComponent<Item> ().CurHand.GetComponent<PlayerManager> ().rayer.transform.forward;
		AudioBank.instance.GetAudio (transform.position,ae.menuSlide);
		GetComponent<Item> ().CurHand.WieldItem = null;
		GetComponent<Rigidbody> ().AddForce (forw * force.x + transform.up*force.y, ForceMode.Impulse);
	}

}
