/*
 * Lets a half log act both as a swung item and as a target. Between OnBegin and OnEnd, the first
 * accepted interaction through its trigger sets isHit. OnHit runs when the log itself is struck.
 * It spawns a chip effect tinted by the first material and two quarter-log spawns at its pose,
 * adds 2 to an achievement, and then hands itself back to its spawner or is destroyed.
 */
using UnityEngine;

public class LogHalfBehaviour : MonoBehaviour {
 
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
	
	// Update is called once per frame
	void Update () {
	}


	public void OnBegin()
	{
		isOn = true;
		IsHit = false;
		AudioBank.instance.GetAudio (transform.position,ae.swing);
	}
	public void OnEnd()
	{
	
		isOn = false;
	}
	public void OnHit()
	{
		EffectThing et = (EffectThing)PoolOfThings.instance.GetThing (PEffect.cubeHit003).MainScript;
		et.Set(GetComponent<Interract>().PointOfHit, GetComponent<MeshRenderer>().materials[0].color);
		
		TreeQuaLogSpawn tqls = (TreeQuaLogSpawn)PoolOfThings.instance.GetThing (AssortedThings.logQuaSpawn).MainScript;
		tqls.Set(transform.position,transform.localEulerAngles);
		TreeQuaLogSpawn tqls2 = (TreeQuaLogSpawn)PoolOfThings.instance.GetThing (AssortedThings.logQuaSpawn).MainScript;
		// The second quarter is rolled 90 degrees about z so the pair lie crosswise.
		tqls2.Set(transform.position,transform.localEulerAngles + new Vector3(0,0,90));


		AchievementManager.instance.AddIntToAchievement (achv.pilkkoja, 0, 2);

		AudioBank.instance.GetAudio (transform.position,ae.halkoHitAxe);
		// Without a TreeHalfLodSpawn component, calling Deset throws and the log is destroyed
		// instead.
		try{
			GetComponent<TreeHalfLodSpawn>().Deset();
		}catch{
			Destroy(gameObject);
		}
	}
	void OnTriggerStay(Collider colleisson)
	{
		if (isOn && isHit == false) {
			try {
				// Reports pointOfHit rather than the log's centre as the contact point.
				if(colleisson.GetComponent<Interract>().TryInteraction(myItem,myCol,pointOfHit.position))
				{
					isHit = true;
				}
							
			} catch {
				try {
					if(colleisson.attachedRigidbody.GetComponent<Interract>().TryInteraction(myItem,myCol,pointOfHit.position))
					{
						isHit = true;
					}
				} catch { }
				
			}
		}
	}
}
