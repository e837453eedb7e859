/*
 * A water bucket whose fillAmount, kept in 0..10, sets the water mesh height as z = 0.003 + 0.001
 * × fillAmount. Swinging works like the axe, hitting the first accepting Interract. Fill and
 * FillOne refill it with a sound and splash, and GetWater drains one unit. FillThing, when run as
 * an Interract action, passes the drained unit to the interacting item through that item's first
 * custom event.
 */
using UnityEngine;
using UnityEngine.Events;

public class KiuluBehaviour : MonoBehaviour {
	
	bool isHit;
	
	public bool IsHit{get{return isHit;}set{
			isHit=value;
			
		}}
	bool isOn;
	Item myItem;
	Collider myCol;
	Interract myInterract;
	public Transform pointOfHit;
	
	public Transform water;
	public int fillAmount=5;
	// Use this for initialization
	void Start () {
		myItem=GetComponent<Item>();
		myCol=GetComponent<Collider>();
		myInterract=GetComponent<Interract>();
		
		
		// The height is set before clamping, so a negative start amount leaves the mesh lower but
		// hidden.
		water.localPosition=new Vector3(0,0,0.003f+0.001f*fillAmount);
		
		if(fillAmount<0){
			fillAmount=0;
			water.gameObject.SetActive(false);
		}
		else if(fillAmount==0){

			water.gameObject.SetActive(false);
		}
		
	}
	
	public void OnBegin(){
		isOn=true;
		IsHit=false;}
	
	public void OnEnd(){
		isOn=false;
	}
	
	void OnTriggerStay(Collider colleisson){
		if(isOn&&!isHit){
			try{
				if(colleisson.GetComponent<Interract>().TryInteraction(myItem,myCol,pointOfHit.position))
					isHit=true;
				
			}catch{}
		}
	}
	public bool GetWater(){
		// Example: from 1 the amount reaches 0, the water hides and the call still returns true.
		// The next call reaches -1, clamps to 0 and returns false without a splash.
		fillAmount--;
		
		water.localPosition=new Vector3(0,0,0.003f+0.001f*(fillAmount));
		if(fillAmount<0){
			fillAmount=0;
			water.gameObject.SetActive(false);
			return false;
		}
		else if(fillAmount==0){
			
			water.gameObject.SetActive(false);
		}
		EffectThing waterSplashEffect=(EffectThing)PoolOfThings.instance.GetThing(PEffect.cubeHit003).MainScript;
		waterSplashEffect.Set(water.position,Color.blue);
		return true;
	}
	public void FillOne(){
		AudioBank.instance.GetAudio(transform.position,ae.kauhaHitKiulu);
		EffectThing waterSplashEffect=(EffectThing)PoolOfThings.instance.GetThing(PEffect.cubeHit003).MainScript;
		waterSplashEffect.Set(water.position,Color.blue);
		water.gameObject.SetActive(true);
			fillAmount++;
		// Caps at 10; when already full, only the sound and splash play.
		if(fillAmount>10)fillAmount=10;
		water.localPosition=new Vector3(0,0,0.003f+0.001f*fillAmount);
	}
	
	public void Fill(){
		AudioBank.instance.GetAudio(transform.position,ae.kauhaHitKiulu);
		EffectThing waterSplashEffect=(EffectThing)PoolOfThings.instance.GetThing(PEffect.cubeHit003).MainScript;
		waterSplashEffect.Set(water.position,Color.blue);
		water.gameObject.SetActive(true);
		fillAmount=10;
		water.localPosition=new Vector3(0,0,0.003f+0.001f*fillAmount);
	}
	
	
	public void FillThing(){
		// CurInterractor is set only by a preceding TryInteraction, so this must run from the
		// Interract's action list.
		bool drained=GetWater();
		if(drained){
			myInterract.CurInterractor.customEvent[0].Invoke();
		}
	}
}
