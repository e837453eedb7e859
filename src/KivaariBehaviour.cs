/*
 * A hitscan gun. OnBegin casts a ray from piippuT along its backward axis, lets Interract targets
 * react, and draws a line trail that fades over trailFadeTime seconds. A new shot fires only once
 * the trail has fully faded; otherwise it plays an empty click.
 */
using UnityEngine;
using UnityEngine.Events;

public class KivaariBehaviour : MonoBehaviour {
	public Transform piippuT;
	public LineRenderer line;
	public float shootLenght;
	public LayerMask hitMasK;
	Color trailColor;
	
	float trailFadeTimer;
	public float trailFadeTime=1;
	bool faded=true;
	bool isLoaded;
	public Collider myCol;
	public Item myI;
	Transform transform;
	// Use this for initialization
	void Start () {
	trailColor=line.materials[0].color;
		transform=gameObject.transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(!faded){
			// trailFadeTimer runs from 0 to 1 over trailFadeTime. Example: with trailFadeTime 1,
			// the load sound plays 0.5 s after the shot and firing is allowed again at 1 s.
			if(!isLoaded&&trailFadeTimer>=0.5f){
				
				AudioBank.instance.GetAudio(transform.position,ae.aseLoad);
				isLoaded=true;
			}
			trailFadeTimer+=Time.deltaTime/trailFadeTime;
			if(trailFadeTimer>=1){
				// After this reset, the alpha below becomes 1 again while the line stays disabled.
				trailFadeTimer=0;faded=true;
				line.enabled=false;}
			trailColor.a=Mathf.Lerp(1,0,trailFadeTimer);
			line.materials[0].color=trailColor;
		}
	}
	
	public void OnBegin(){
		
		if(faded){
				AchievementManager.instance.AddIntToAchievement(achv.kivaari,0,1);
			isLoaded=false;
			
			DoRay(piippuT.position);
			
			AudioBank.instance.GetAudio(transform.position,ae.aseShoot);
			
			EffectThing gun1Effect=(EffectThing)PoolOfThings.instance.GetThing(PEffect.gun1).MainScript;
			// The offset is added in world axes and does not rotate with the gun.
			gun1Effect.Set(transform.position+new Vector3(0,0.0126f,-0.2915f),transform.eulerAngles);
			
			EffectThing gunXpl=(EffectThing)PoolOfThings.instance.GetThing(PEffect.gun2).MainScript;
		
			gunXpl.Set(transform.position+new Vector3(0,0.0126f,-0.2915f),transform.eulerAngles);
		}else{
			AudioBank.instance.GetAudio(transform.position,ae.aseClick);
		}
		
	}
	
	void DoRay(Vector3 startPoint){
		RaycastHit hit;
		// The trail always starts at the muzzle. When the ray continues through leaves or glass,
		// the recursive call moves only the trail's end to the later hit.
		if(Physics.Raycast(startPoint,-piippuT.forward,out hit,shootLenght,hitMasK)){
			line.SetPosition(0,piippuT.position);
			line.SetPosition(1,hit.point);
			
			try{
				if(hit.collider.GetComponent<Interract>().TryInteraction(myI,myCol,hit.point)){
					if(hit.collider.GetComponent<LeavesBehaviour>()!=null)
						DoRay(hit.point);
					else if(hit.collider.GetComponent<GlassBehaviour>()!=null)
						DoRay(hit.point);
				}
			}catch{
				// Falls back to the Interract on the attached rigidbody; this result never lets
				// the ray pass through.
				try {
					if(hit.collider.attachedRigidbody.GetComponent<Interract>().TryInteraction(myI,myCol,hit.point)){}
				}catch {}
			}
			
			
		}
		else{line.SetPosition(0,piippuT.position);
			line.SetPosition(1,piippuT.position+-piippuT.forward*shootLenght);
		}
		trailColor.a=1;
		line.enabled=true;
		line.materials[0].color=trailColor;
		// Clearing faded blocks further shots and starts the fade in Update.
		faded=false;
		trailFadeTimer=0;
		
		
	}
	
	
	
	
	
}
