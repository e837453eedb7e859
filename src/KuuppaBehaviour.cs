/*
 * A scoop that picks up water and throws it. While empty, it tries the Interract of any touched
 * trigger at most every 0.3 seconds, relying on a water source to call Fill or FillOne. OnBegin
 * with water splashes, empties the scoop and launches a pooled water ball from pointOfHit; without
 * water it plays a swing sound. Dropping a full scoop spills the water.
 */
using UnityEngine;
using UnityEngine.Events;

public class KuuppaBehaviour : MonoBehaviour {
	
	bool isOn;
	bool hasWater;
	Item myItem;
	Collider myCol;
	Transform transform;

	float stayTimer;
	void Start(){
		transform=gameObject.transform;
		myItem=GetComponent<Item>();
		myCol=GetComponent<Collider>();}
	
	public void OnBegin(){
		isOn=true;
		
		if(hasWater){
			AudioBank.instance.GetAudio(transform.position,ae.heitaWater);
				EffectThing waterSplashEffect=(EffectThing)PoolOfThings.instance.GetThing(PEffect.cubeHit003).MainScript;
			waterSplashEffect.Set(water.position,Color.blue);
			SetWater(false);
			WaterBehaviour teletuBB=(WaterBehaviour)PoolOfThings.instance.GetThing(AssortedThings.waterBall001).MainScript;
			// Example: throwForce (2, 3) gives 3 along the scoop's down axis plus 2 along its
			// forward axis.
			teletuBB.Set(pointOfHit.position,-transform.up*throwForce.y+transform.forward*throwForce.x);
		}
		else{
			AudioBank.instance.GetAudio(transform.position,ae.swing);}}
	
	public void OnEnd(){
		isOn=false;
	}
	
	public void OnDrop(){
		if(hasWater){
				EffectThing waterSplashEffect=(EffectThing)PoolOfThings.instance.GetThing(PEffect.cubeHit003).MainScript;
			waterSplashEffect.Set(water.position,Color.blue);
			SetWater(false);}
	}
	public Transform pointOfHit;
	public Transform water;
	public Vector2 throwForce=Vector2.one;
	void Update(){
		stayTimer-=Time.deltaTime;
	}
	void OnTriggerStay(Collider colleisson){
		if(!hasWater&&stayTimer<=0){
			// The timer is reset before the attempt, so failed contacts wait as well.
			stayTimer=0.3f;
			try{
				if(colleisson.GetComponent<Interract>().TryInteraction(myItem,myCol,pointOfHit.position)){
					
				}
			}catch{}
		}
	}
	
	public void Fill(){
		SetWater(true);
	}
	public void FillOne(){
		SetWater(true);
	}

	void SetWater(bool state){
		water.gameObject.SetActive(state);
		hasWater=state;
		if(hasWater){
			AudioBank.instance.GetAudio(transform.position,ae.kauhaHitKiulu);}
	}
}
