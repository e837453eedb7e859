/*
 * Splits a log when hit. A splash tinted with the log's material colour appears at the Interract's
 * last hit point, two pooled half pieces spawn at the log's pose with the second turned 180° about
 * z, and a chop sound plays.
 */
using UnityEngine;
using UnityEngine.Events;

public class LogBehaviour : MonoBehaviour {
	Transform transform;
	// Use this for initialization
	void Start () {
		transform=gameObject.transform;
	}
	
	void Update () {
		
	}
	
	public void OnBegin(){
		
		
		
	}
	public void OnEnd(){
		
	}
	
	public void OnHit(){
				EffectThing fx=(EffectThing)PoolOfThings.instance.GetThing(PEffect.cubeHit003).MainScript;
				fx.Set(GetComponent<Interract>().PointOfHit,GetComponent<MeshRenderer>().materials[0].color);

		TreeHalfLodSpawn semi=(TreeHalfLodSpawn)PoolOfThings.instance.GetThing(AssortedThings.logHalfSpawn).MainScript;
		semi.Set(transform.position,transform.localEulerAngles);
		TreeHalfLodSpawn semi2=(TreeHalfLodSpawn)PoolOfThings.instance.GetThing(AssortedThings.logHalfSpawn).MainScript;
		semi2.Set(transform.position,transform.localEulerAngles+new Vector3(0,0,180));
			AudioBank.instance.GetAudio(transform.position,ae.halkoHitAxe);
		// Without a TreeLogSpawn this call throws, and the log is destroyed instead.
		try{GetComponent<TreeLogSpawn>().Deset();
		}catch{Destroy(gameObject);}
	}
	
	public void OnKill(){
		
	}
}
