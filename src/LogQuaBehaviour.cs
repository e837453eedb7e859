/*
 * Gives quarter logs the same single-hit swing window as half logs, checking only the touched
 * collider. OnHit adds a chip effect and sound. OnHit and OnKill return the log through
 * TreeQuaLogSpawn.Deset, or destroy it when that component is absent.
 */
using UnityEngine;

public class LogQuaBehaviour : MonoBehaviour {
	private bool isHit = false;
	private bool isOn = false;
	private Item myItem;
	private Collider myCol;
	public Transform pointOfHit;
	private Transform transform;
	public bool IsHit{
		get{return isHit;}set{isHit = value;}
	}
	void Start () {
		transform = gameObject.transform;
		myItem = GetComponent<Item> ();
		myCol = GetComponent<Collider> ();
	}
	public void OnBegin()
	{
		isOn = true;
		IsHit = false;
	}
	public void OnEnd()
	{
		
		isOn = false;
	}
	
	void OnTriggerStay(Collider colleisson)
	{
		if (isOn && isHit == false) {
			try {
				// Only the collider's own Interract is tried; a missing one throws and is ignored.
				if(colleisson.GetComponent<Interract>().TryInteraction(myItem,myCol,pointOfHit.position))
				{
					isHit = true;
				}
				
			} catch {	}
		}
	}
	
	public void OnHit()
	{
		EffectThing et = (EffectThing)PoolOfThings.instance.GetThing (PEffect.cubeHit003).MainScript;
		et.Set(GetComponent<Interract>().PointOfHit, GetComponent<MeshRenderer>().materials[0].color);
		
		AudioBank.instance.GetAudio (transform.position,ae.halkoHitAxe);
		try{
			GetComponent<TreeQuaLogSpawn>().Deset();
		}catch{
		Destroy(gameObject);
		}
	}
	public void OnKill()
	{
		
		try{
			GetComponent<TreeQuaLogSpawn>().Deset();
		}catch{
			Destroy(gameObject);
		}
	}
}
