/*
 * A sauna bather driven by a HeatManager. Each frame while alive, the current heat sets how far
 * target tilts and moves between its start and end poses, with a small oscillating wobble. New
 * heat peaks tint the skins, and a periodic voice line depends on hurt state and heat. Fatal
 * sprays blood and turns the bather into a loose rigidbody; Xplode replaces it with blood effects
 * and ten maggara copies.
 */
using UnityEngine;

public class saunaman : MonoBehaviour {


	public float startRot;
	public float endRot;
	
	public Vector3 startPos;
	public Vector3 endPos;


	public float offSet;
	float curOffSet;
	int rotOffDir=1;
	public HeatManager myHeat;
	public float offSetSpeed;
	public Transform target;

	public float minHeat;
	public float maxHeat;


	int rotDir=1;
	float heatStep;

	public MeshRenderer[] skins;
	float topHeat;

	Color startColor;
	public Color targetColorA;
	public Color targetColorB;


	bool isDead;
	public bool IsDead{get{return isDead;}set{
			
			// The death effects run on any assignment made while isDead is false, before the new
			// value is stored.
			if(!IsDead){
			AchievementManager.instance.AddIntToAchievement(achv.murder,0,1);
				AchievementManager.instance.AddIntToAchievement(achv.serial,0,1);

				AudioBank.instance.GetAudio(transform.position,ae.saunaJampHurt);
					AudioBank.instance.GetAudio(transform.position,ae.saunaJampDies);
				GetComponent<Rigidbody>().constraints=RigidbodyConstraints.None;
					GetComponent<Rigidbody>().useGravity=true;
					handMover.enabled=false;

					}

			isDead=value;}

	
	}
	bool isHurt;
	public bool IsHurt{get{return isHurt;}set{
			isHurt=value;
			
		}}
	

			
	// Use this for initialization
	void Start () {
		// Needs at least one skin; the first skin's first material colour is the base tint.
		startColor=skins[0].materials[0].color;
	}
	
	// Update is called once per frame
	void Update () {
		if(!IsDead){
			// heatStep is 1 when cool and 0 when hot. Example: minHeat 60, maxHeat 100 and heat 70
			// give 1 - 10/40 = 0.75, then the result is clamped to 0..1.
			heatStep=1-(myHeat.CurHeat-minHeat)/(maxHeat-minHeat);
			if(heatStep<0)heatStep=0;
			else if(heatStep>1)heatStep=1;
			// The wobble bounces between -offSet and offSet and scales the goal angle by (1 +
			// curOffSet).
			curOffSet+=rotOffDir*offSetSpeed*Time.deltaTime;
			if(curOffSet>offSet){curOffSet=offSet;rotOffDir=-1;}
			else if(curOffSet<-offSet){curOffSet=-offSet;rotOffDir=1;}
			// Turns toward the goal pitch at offSetSpeed degrees per second rather than snapping.
			if(target.localEulerAngles.x<Mathf.Lerp(endRot,startRot,heatStep)*(1+curOffSet))target.Rotate(new Vector3(Time.deltaTime*offSetSpeed,0,0));

			else if(target.localEulerAngles.x>Mathf.Lerp(endRot,startRot,heatStep)*(1+curOffSet))target.Rotate(new Vector3(Time.deltaTime*-offSetSpeed,0,0));
			
			// localEulerAngles reports 0..360, so a negative pitch also reads above 90 and snaps
			// to 90. Readings with y or z above 170 are reset the same way.
			if(target.localEulerAngles.x>90){
				target.localEulerAngles=new Vector3(90,0,0);}
		else if(target.localEulerAngles.y>170||target.localEulerAngles.z>170){
				target.localEulerAngles=new Vector3(90,0,0);}

		target.localPosition=Vector3.Lerp(endPos,startPos,heatStep);


			// Colour changes only on a new heat peak and never reverts when heat falls. Example:
			// maxHeat 100 and a peak of 150 tint halfway from targetColorA to targetColorB.
			if(topHeat<myHeat.CurHeat){
				topHeat=myHeat.CurHeat;
				
				if(topHeat>maxHeat){
					
					Color tempColor=Color.Lerp(targetColorA,targetColorB,(topHeat-maxHeat)/maxHeat);
					ChangeSkinColor(tempColor);
				}
				else if(topHeat>minHeat)
				{	
					Color tempColor=Color.Lerp(startColor,targetColorA,1-heatStep);
					ChangeSkinColor(tempColor);
				}
				
			}

			
			// Example: commentTime 5 plays a line every 5 seconds: the normal comment below heat
			// 80, the hot line at 80 or above.
			commentTimer+=Time.deltaTime/commentTime;
			if(commentTimer>=1){
				
				commentTimer=0;
				if(IsHurt){
					AudioBank.instance.GetAudio(transform.position,ae.saunaJampHurt);
				}else if(myHeat.CurHeat<80){
					AudioBank.instance.GetAudio(transform.position,ae.saunaJampComment);

				}else {
					AudioBank.instance.GetAudio(transform.position,ae.saunaJampKuuma);

				}
			}
		}
	}
	void ChangeSkinColor(Color color){
		for(int i=0;i<skins.Length;i++)skins[i].materials[0].color=color;
	
	}
	public MoverDefault handMover;

	public float commentTime;
	float commentTimer;
	public GameObject maggara;
	public void Xplode(){
		AchievementManager.instance.AddIntToAchievement(achv.lure,0,1);
		AudioBank.instance.GetAudio(transform.position,ae.saunaJampHurt);
		AudioBank.instance.GetAudio(transform.position,ae.saunaJampDies);
		EffectThing tempEff=(EffectThing)PoolOfThings.instance.GetThing(PEffect.blood1).MainScript;
		tempEff.Set(transform.position);
		EffectThing tempEff2=(EffectThing)PoolOfThings.instance.GetThing(PEffect.blood2).MainScript;
		tempEff2.Set(transform.position);
		// Ten copies of maggara spawn at the same position.
		for(int i=0;i<10;i++){
			Instantiate(maggara,transform.position,Quaternion.identity);
		}
		transform.parent=null;
		Destroy(gameObject);
	}

	public void Fatal(bool rotate){
		if(rotate)target.localEulerAngles=new Vector3(endRot,0,0);
		
		EffectThing tempEff=(EffectThing)PoolOfThings.instance.GetThing(PEffect.blood1).MainScript;
		tempEff.MyEff.startSize=0.14f;
		tempEff.Set(transform.position);
		EffectThing tempEff2=(EffectThing)PoolOfThings.instance.GetThing(PEffect.blood2).MainScript;
		tempEff2.MyEff.startSize=0.14f;
		tempEff2.Set(transform.position);
		IsDead=true;
	}

}
