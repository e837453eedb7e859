/*
 * Runs a bear's AI. While patrolling it wanders with random turns and, within chaceDistance of the
 * target, casts fans of rays; hitting a rigidbody named "Player" switches it to chasing. Chasing
 * turns the bear toward the target, pushes it harder, starts both hand swings inside
 * attackDistrance, and gives up beyond three times chaceDistance. TakeHit subtracts damage, bleeds
 * and, at zero HP, kills the bear. The IsChasing and IsDead setters carry sound, music, spawner
 * and animation side effects, so state changes go through them.
 */
using UnityEngine;
public enum bearMove
{
	none, oikea, vasen,oikeaIso,vasenIso,oikeaMega,vasenMega
}
public class BearManager : MonoBehaviour {
	private bool isChasing = false;
	private bool isDead = false;
	private bool isHitting = false;

	/// <summary>
	/// Any assignment, even false, starts BearAnimation's death sequence, lowers the spawner's bear
	/// count, plays the death sound and stops the chase music if it is playing.
	/// </summary>
	public bool IsDead{get{return isDead;}set{isDead = value; myAnim.DeadStep(); KarhuSpawner.instance.ChangeBearCount(-1); AudioBank.instance.GetAudio(transform.position,ae.karhuDie); 
			if(AudioManager.instance.GetCurMusic() == ae.karhuEPIC)
			{AudioManager.instance.SetMusic(ae.none);}}}
	/// <summary>
	/// Every assignment plays the yell. True starts the chase music unless it is already on, and
	/// false clears the music.
	/// </summary>
	public bool IsChasing{get{return isChasing;}set{isChasing = value; AudioBank.instance.GetAudio(transform.position,ae.karhuYell); 
			if(IsChasing)
			{if(AudioManager.instance.GetCurMusic() != ae.karhuEPIC)
				{AudioManager.instance.SetMusic(ae.karhuEPIC);}
			} else {AudioManager.instance.SetMusic(ae.none);}}}
	public bool IsHitting{
		// Reads the right hand's swing state, not the isHitting field that the setter writes.
		get{return oikiaKasi.IsOn;}set{isHitting = value;}
	}
	private Transform targetT;
	public float moveChangeTime = 1;
	private float moveChangeTimer;
	public float moveSpeed = 1;
	public float rotationSpeed = 1;
	private bearMove curMove;
	public float chaceDistance = 10;
	public int myHP = 200;
	private Rigidbody myRB;
	private Transform transform;
	public Transform rayPoint;
	public LayerMask rayMask;
	public float rayLenght;
	public Interract myI;
	public GloweBehaviour oikiaKasi,vasenKasi;
	private BearAnimation myAnim;
	public float attackDistrance = 10;
	public GameObject maggara;
	public ContinuousAudio contA;

	void Start () {
		myRB = GetComponent<Rigidbody> ();
		transform = gameObject.transform;
		myI = GetComponent<Interract> ();
		myAnim = GetComponent<BearAnimation> ();
		try{
			// If the client manager is not ready, the exception is caught and targetT stays unset.
			targetT = ClientManager.instance.myManager.transform;
		}catch{
			
			print ("no target");
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (isDead == false) {
			if (isChasing == true) {
				ChasingBehaviour ();		
			} else {
				PatrolBehaviour();		
			
			}
		}
	}
	private void ChasingBehaviour()
	{
		// Vector2.Angle is unsigned, from 0 to 180, measured on the XZ plane between facing and
		// the direction to the target. Because of this, angle/|angle| below is always 1, and the
		// turn direction comes from the cross product.
		float angle = Vector2.Angle (new Vector2 (transform.forward.x, transform.forward.z), new Vector2 (targetT.position.x - transform.position.x, targetT.position.z - transform.position.z));

		if (angle != 0) {
			// When the remaining angle is smaller than this frame's small step, the bear snaps
			// with LookAt at its own height so it does not oscillate around the target.
			if (Mathf.Abs (angle) < (Time.deltaTime * rotationSpeed * 4)) {
				transform.LookAt (new Vector3(targetT.position.x,transform.position.y,targetT.position.z));
			}else {
			
				// The Vector2 values widen to Vector3 with z = 0, so the sign of the cross
				// product's z tells which side of the negated facing the target lies on.
				if (Vector3.Cross (new Vector2 (-transform.forward.x, -transform.forward.z), new Vector2 (targetT.position.x - transform.position.x, targetT.position.z - transform.position.z)).z > 0 ) {
					transform.Rotate (0, angle / Mathf.Abs(angle) * Time.deltaTime * rotationSpeed * 16, 0);
				} else {
					transform.Rotate (0, -(angle / Mathf.Abs(angle)) * Time.deltaTime * rotationSpeed * 16, 0);
				}
			}
		}
		if (Vector2.Distance (new Vector2 (transform.position.x, transform.position.z), new Vector2 (targetT.position.x, targetT.position.z)) < attackDistrance && oikiaKasi.IsOn == false) {
			oikiaKasi.OnBegin();
			vasenKasi.OnBegin();
		}
		// The impulse is scaled by deltaTime and is 5.5 times the patrol push.
		myRB.AddForce (transform.forward * Time.deltaTime * moveSpeed * 5.5f, ForceMode.Impulse);
		
		if (Vector2.Distance (new Vector2 (transform.position.x, transform.position.z), new Vector2 (targetT.position.x, targetT.position.z)) > chaceDistance * 3) {
			IsChasing = false;
		}


		contA.TryReplay (ae.karhUChase);
	}
	/// <summary>
	/// Turns a 2D direction by adding degrees to its angle from +x. Example: (0,1) plus 10 gives
	/// 100 degrees, so (cos 100, sin 100). For y &lt; 0 the angle is negated and the degrees are
	/// subtracted instead.
	/// </summary>
	private Vector2 AddDegreesToDirection(Vector2 direction, float angle)
	{
		float curAngle = Vector2.Angle (Vector2.right, direction);
		if (direction.y < 0) {
			curAngle *= -1;
			curAngle -= angle;
		} else {
			curAngle += angle;		
		}
		return new Vector2 (Mathf.Cos (curAngle * Mathf.Deg2Rad), Mathf.Sin (curAngle * Mathf.Deg2Rad));
	}
	private void PatrolBehaviour()
	{
		// Counts down one unit per moveChangeTime seconds. Random.Range with ints excludes 5, so
		// only none through vasenIso are picked here.
		moveChangeTimer -= Time.deltaTime / moveChangeTime;
		if (moveChangeTimer <= 0) {
			moveChangeTimer = 1;
			curMove = (bearMove)Random.Range(0,5);
		}
		myRB.AddForce (transform.forward * Time.deltaTime * moveSpeed, ForceMode.Impulse);
		switch (curMove) {
		case bearMove.oikea: transform.Rotate (0, Time.deltaTime * rotationSpeed * 2.5f, 0); break;
		case bearMove.oikeaIso: transform.Rotate (0, Time.deltaTime * rotationSpeed * 5f, 0); break;
		case bearMove.oikeaMega: transform.Rotate (0, Time.deltaTime * rotationSpeed * 10f, 0); break;
		case bearMove.vasen: transform.Rotate (0, -Time.deltaTime * rotationSpeed * 2.5f, 0);break;
		case bearMove.vasenIso: transform.Rotate (0, -Time.deltaTime * rotationSpeed * 5f, 0);break;
		case bearMove.vasenMega: transform.Rotate (0, -Time.deltaTime * rotationSpeed * 10f, 0);break;
		}
		// Casts three fans: straight ahead and about 27 degrees to each side, since 2·forward ±
		// right is used.
		if (Vector2.Distance (new Vector2 (transform.position.x, transform.position.z), new Vector2 (targetT.position.x, targetT.position.z)) < chaceDistance) {
			RaySet(Vector3.Normalize(transform.forward));
			RaySet(Vector3.Normalize(2 * transform.forward + transform.right));
			RaySet(Vector3.Normalize(2 * transform.forward - transform.right));
		}


		contA.TryReplay (ae.karhuSounds);
	}
	private void RaySet (Vector3 dirA)
	{
		RayToDir(Vector3.Normalize(dirA));
		// The ray 15·dir ± up tilts about 3.8 degrees; dir - up points roughly 45 degrees down.
		RayToDir(Vector3.Normalize(15* dirA + transform.up));
		RayToDir(Vector3.Normalize(15* dirA - transform.up));
		RayToDir(Vector3.Normalize(dirA - transform.up));
	}
	private void RayToDir(Vector3 dir)
	{
		RaycastHit rh;
		if (Physics.Raycast (rayPoint.position, dir, out rh, rayLenght, rayMask)) {

			try{
				// An exception, such as from a collider with no rigidbody, is swallowed.
				if(rh.collider.attachedRigidbody.name == "Player"){
					IsChasing = true;
				}
			}catch{}
		}
	}
	public void TakeHit()
	{
		myHP -= myI.CurInterractor.damage;

		EffectThing et = (EffectThing)PoolOfThings.instance.GetThing (PEffect.blood1).MainScript;
		et.MyEff.startSize = 0.16f;
		et.Set(myI.PointOfHit);
		EffectThing et2 = (EffectThing)PoolOfThings.instance.GetThing (PEffect.blood2).MainScript;
		et2.MyEff.startSize = 0.16f;
		et2.Set(myI.PointOfHit);

		// The first hit starts the chase and its yell; later hits only play the hit sound.
		if (isChasing == false) {
			IsChasing = true;
		}else{
			AudioBank.instance.GetAudio(transform.position,ae.karhuHit);
		}
		// The isDead check keeps the achievements, blood and sausage spawn from repeating on
		// further hits.
		if (myHP <= 0 && isDead == false) {
			AchievementManager.instance.AddIntToAchievement(achv.karhu,0,1);
			AchievementManager.instance.AddIntToAchievement(achv.karhu25,0,1);

			if(myI.CurInterractor.myType == items.karhunKapala){AchievementManager.instance.AddIntToAchievement(achv.friendlyfire,0,1);}

			EffectThing et3 = (EffectThing)PoolOfThings.instance.GetThing (PEffect.blood1).MainScript;
			et3.MyEff.startSize = 0.3f;
			et3.Set(transform.position);
			EffectThing et4 = (EffectThing)PoolOfThings.instance.GetThing (PEffect.blood2).MainScript;
			et4.MyEff.startSize = 0.3f;
			et4.Set(transform.position);

			for (int i = 0; i < 10; i++) {
				GameObject GO = Instantiate(maggara,transform.position,Quaternion.identity);
				GO.GetComponent<Rigidbody>().AddForce(transform.up * 3,ForceMode.Impulse);
				
			}
			IsDead = true;
		}
	}
	void OnCollisionEnter(Collision colleisson)
	{
		// While chasing, bumping into a tree, meat or bilejabs body starts a swing. The bilejabs
		// check runs only if the meat check throws.
		if (isChasing) {
			try{
				if(colleisson.collider.attachedRigidbody.GetComponent<TreeBehaviour>() != null && oikiaKasi.IsOn == false)
				{
					oikiaKasi.OnBegin();
					vasenKasi.OnBegin();
				}
				
			}catch{}
			try{
				if(colleisson.collider.attachedRigidbody.GetComponent<MeatBehaviour>() != null && oikiaKasi.IsOn == false)
				{
					oikiaKasi.OnBegin();
					vasenKasi.OnBegin();
				}
				
			}catch{
				try{
					if(colleisson.collider.attachedRigidbody.GetComponent<bilejabs>() != null && oikiaKasi.IsOn == false)
					{
						oikiaKasi.OnBegin();
						vasenKasi.OnBegin();
					}
					
				}catch{}
			}
		}
	}
	public void Sink()
	{
		// Sinking kills the bear only while it is not chasing.
		if (isChasing == false) {
			IsDead = true;
		}
	}
}
