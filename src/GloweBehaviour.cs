/*
 * Animates one hand swing used as a weapon. OnBegin records the current rotation and enables the
 * trigger collider. Update advances a timer over hitLenght seconds, rotating toward hand.anim
 * between startTime and endTime, and calls OnEnd at 1 to restore the pose and disable the
 * collider. The first accepted interaction during a swing marks both this hand and theOtherHand as
 * hit, so the pair lands one hit per swing.
 */
using UnityEngine;

[System.Serializable]
public struct GloweAnimation
{private Vector3 startPos;
	public Vector3 anim;
	public float startTime,endTime;

	public Vector3 StartPos{get{return startPos;}set{startPos = value;}}
}
public class GloweBehaviour : MonoBehaviour {
	private bool isHit = false;
	private bool isOn = false;
	private Item myItem;
	private Collider myCol;
	public GloweAnimation hand;
	private Transform transform;
	public GloweBehaviour theOtherHand;
	public float hitLenght;
	private float timer = 0;
	private bool isSwinged = false;

	public bool IsHit{
		get{return isHit;}set{isHit = value;}
	}
	public bool IsOn{
		get{return isOn;}
	}
		// Use this for initialization
	void Start () {
		transform = gameObject.transform;

		myItem = GetComponent<Item> ();
		myCol = GetComponent<Collider> ();
		myCol.enabled = false;

	}
	
	// Update is called once per frame
	void Update () {
		if (isOn) {
			// The timer runs from 0 to 1 over the swing, so startTime and endTime are fractions of
			// it.
			timer += Time.deltaTime/hitLenght;
			if (timer >= hand.startTime && timer <= hand.endTime) {
				if(isSwinged == false)
				{
					AudioBank.instance.GetAudio(transform.position,ae.karhuSwing);
					isSwinged = true;
				}
				// Remaps the active window to 0..1. With startTime 0.2 and endTime 0.6, a timer of
				// 0.4 gives 0.5.
				float a = (timer - hand.startTime) / (hand.endTime - hand.startTime);
				transform.localEulerAngles = Vector3.Lerp (hand.StartPos, hand.anim, a);
				
			}else if (timer >= hand.endTime)
			{
				transform.localEulerAngles = hand.StartPos;
			}
			
			if (timer >= 1) {
				OnEnd ();
			}
		}

	}
	public void OnBegin()
	{
		isOn = true;
		IsHit = false;
		isSwinged = false;
		timer = 0;
		hand.StartPos = transform.localEulerAngles;
		myCol.enabled = true;

	}
	public void OnEnd()
	{
		
		isOn = false;
		myCol.enabled = false;
		transform.localEulerAngles = hand.StartPos;
	}
	void OnTriggerStay(Collider colleisson)
	{
		if (isOn && isHit == false) {
			try {
				// Looks for Interract on the collider first and on its rigidbody if that throws.
				if(colleisson.GetComponent<Interract>().TryInteraction(myItem,myCol,transform.position))
				{
					isHit = true;
					theOtherHand.IsHit = true;
				}
				
			} catch {
				try {
					if(colleisson.attachedRigidbody.GetComponent<Interract>().TryInteraction(myItem,myCol,transform.position))
					{
						isHit = true;
						theOtherHand.IsHit = true;
					}
				} catch { }
				
			}
		}
	}
}
