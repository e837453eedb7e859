/*
 * Dispatches hits from items. TryInteraction stores the item, its collider and the hit point so
 * the invoked actions can read them through the properties. It then invokes every action whose
 * actables list the item's type and reports whether any did.
 */
using UnityEngine;

public class Interract : MonoBehaviour {
	public interAction[] actions;
	Item curInterractor;
	Collider curCollider;
	public Item CurInterractor{get{return curInterractor;}set{curInterractor=value;}}
	
	public Collider CurCollider{get{return curCollider;}set{curCollider=value;}}
	
	
	Vector3 pointOfHit;
	
	public Vector3 PointOfHit{get{return pointOfHit;}set {pointOfHit=value;}}
	
	public bool TryInteraction(Item interactor,Collider collider, Vector3 hittedPoint){
		
		bool gonnaWork=false;
		curInterractor=interactor;
		curCollider=collider;
		pointOfHit=hittedPoint;
		for(int i=0;i<actions.Length;i++){
			for(int x=0;x<actions[i].actables.Length;x++){
				if(actions[i].actables[x]==interactor.myType){
					
					actions[i].action.Invoke();
					gonnaWork=true;
					// Stops scanning this action's actables, so each action fires at most once per
					// call.
					break;
				}
			}
		}
		
		
		return gonnaWork;
	}
}
