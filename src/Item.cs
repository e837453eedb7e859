/*
 * A pickable item that switches between loose physics and being parented to a hand. SetToHand
 * makes the rigidbody kinematic, disables the ray collider, and either swaps to the hit collider
 * or makes the solid collider a trigger; Drop and Kill reverse this. Each transition raises its
 * UnityEvent for behaviour configured in the scene.
 */
using UnityEngine;
using UnityEngine.Events;

public class Item : MonoBehaviour {
	public items myType;
	public Collider solidCol;
	public Collider rayCol;
	public Collider hitCol;
	public UnityEvent shootBeginEvent;
	public UnityEvent shootEndEvent;
	public UnityEvent pickupEvent;
	public UnityEvent dropEvent;
	public UnityEvent killEvent;
	public UnityEvent[] customEvent;
	public int damage;
	public int score;
	
	public int hp;
	public float[] customValue;
	
	Transform transform;
	
	Rigidbody myRB;
	
	HandHandler curHand;
	
	public HandHandler CurHand{get{return curHand;}}
	
	Transform parentMainTransform;
	
	public Transform ParentMainTransform{get{return parentMainTransform;}set{parentMainTransform=value;}}
	
	
	// Use this for initialization
	void Start () {
		// The rigidbody and transform are cached here, so SetToHand, Drop and Kill rely on Start
		// having run.
		myRB=GetComponent<Rigidbody>();
		transform=gameObject.transform;
	}

	
	public void OnShootBegin(){
		shootBeginEvent.Invoke();
	}
	public void OnShootEnd(){
		shootEndEvent.Invoke();
	}
	
	public void SetToHand(Transform handPoint,HandHandler hand, Transform parentMainTrans){
		
		
		myRB.isKinematic=true;
		rayCol.enabled=false;
		// With a separate hit collider the solid one is switched off; otherwise the solid collider
		// doubles as a trigger while held.
		if(hitCol!=null){
			solidCol.enabled=false;
			hitCol.enabled=true;}
		else solidCol.isTrigger=true;
		
		transform.parent=handPoint;
		curHand=hand;
		transform.localEulerAngles=Vector3.zero;
		transform.localPosition=Vector3.zero;
		ParentMainTransform=parentMainTrans;
		pickupEvent.Invoke();
		
	}
	
	public bool Drop(){
		// Refuses while the holding hand is mid-motion and returns false, leaving the item held.
		if(CurHand.IsMoving)return false;
		transform.parent=null;
		ParentMainTransform=null;
		curHand=null;
		rayCol.enabled=true;
		if(hitCol!=null){
			hitCol.enabled=false;
			solidCol.enabled=true;}
		else solidCol.isTrigger=false;
		myRB.isKinematic=false;
		dropEvent.Invoke();
		return true;
		
	}
	
	public void Kill(){
		// Releases the holding hand so it no longer references this item.
		if(CurHand!=null){CurHand.IsMoving=false;CurHand.WieldItem=null;}
		curHand=null;
		transform.parent=null;
		// Only listeners set up in the inspector count here. With any, the item becomes a loose
		// physics object and the kill event runs; otherwise the GameObject is destroyed.
		if(killEvent.GetPersistentEventCount()>0){
			rayCol.enabled=true;
			if(hitCol!=null){
				hitCol.enabled=false;
				solidCol.enabled=true;}
			else solidCol.isTrigger=false;
			myRB.isKinematic=false;
			killEvent.Invoke();
		}
		else
			Destroy(gameObject);
		
	}
}
