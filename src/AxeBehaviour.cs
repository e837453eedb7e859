/*
 * Arms a held item's swing in OnBegin, which plays a swing sound and clears the hit flag. While
 * armed, the first trigger contact whose Interract accepts this item sets isHit, and that blocks
 * further hits until the next OnBegin.
 */
using UnityEngine;
using UnityEngine.Events;

public class AxeBehaviour : MonoBehaviour {
	
	bool isHit;
	
	public bool IsHit{get{return isHit;}set{
			isHit=value;
		
		}}
	bool isOn;
	

	Item myItem;
	Collider myCol;
	
	// Use this for initialization
	void Start () {
		myItem=GetComponent<Item>();
		myCol=GetComponent<Collider>();
	}
	
	public void OnBegin(){
		isOn=true;
		IsHit=false;
		AudioBank.instance.GetAudio(transform.position,ae.swing);
	}
	public void OnEnd(){
		isOn=false;
	}
	
	public Transform pointOfHit;
	void OnTriggerStay(Collider colleisson){
		if(isOn&&!isHit){
			try{
				if(colleisson.GetComponent<Interract>().TryInteraction(myItem,myCol,pointOfHit.position))
					isHit=true;
			}catch{
				// Falls back to an Interract on the collider's attached rigidbody; any exception
				// here, such as a missing component, is swallowed.
				try {
					if(colleisson.attachedRigidbody.GetComponent<Interract>().TryInteraction(myItem,myCol,pointOfHit.position))
						isHit=true;
				}catch{}
			}
		}
	}
}
