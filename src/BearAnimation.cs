/*
 * Drives a bear's limbs from BearManager's flags. While alive, a timer bounces between -1 and 1
 * and swings the feet in opposite phase, and the hands too unless a hit is in progress; the swing
 * runs three times faster when chasing. On death, BearManager's IsDead setter calls DeadStep once,
 * which captures the current pose. Update then blends every piece to pose 1 and then to pose 2,
 * and the last DeadStep spawns blood at the pieces and destroys the bear.
 */
using UnityEngine;

[System.Serializable]
public struct bearPiece
{
	public Transform t;
	public Vector3 pos1,rot1,pos2,rot2;
	/// <summary>
	/// Starting pose, captured by DeadStep at step 0 so the first death blend starts from wherever
	/// the walk left the piece.
	/// </summary>
	private Vector3 pos0,rot0;
	public Vector3 Pos0{get{return pos0;}set{pos0 = value;}}
	public Vector3 Rot0{get{return rot0;}set{rot0 = value;}}
}
public class BearAnimation : MonoBehaviour {
	public Transform feet1,feet2,hand1,hand2;
	private float timer;
	public float moveSpeed = 1;
	public float moveAmount = 1;
	private float dir = 1;
	private BearManager myManager;
	public bearPiece[] pieces;
	private int step = 0;
	private float deadTimer;
	public float deadAnimDur = 1;
	public MoverDefault headMov,bodyMov;
	// Use this for initialization
	void Start () {
		myManager = GetComponent<BearManager> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (myManager.IsDead == false) {
			if (myManager.IsChasing == false) {
				// Patrol swings at a third of moveSpeed; chasing swings at full speed.
				timer += Time.deltaTime * dir * moveSpeed / 3;
			}else {
				timer += Time.deltaTime * dir * moveSpeed;
			}
			if (dir > 0 && timer > 1) {
				// Folds the overshoot back inside the range. With the timer at 1.1 on the way up,
				// it becomes 0.9 and the direction flips.
				timer = 1-(timer-1);
				dir *= -1;
			}
			if (dir < 0 && timer < -1) {
			// Mirror of the upper bounce. A timer of -1.2 becomes -1-(-1.2)-1 = -0.8 before the
			// direction turns positive again.
			timer = -1-timer-1;	
				dir *= -1;
			}
			// Opposite z offsets on each pair make one foot and one hand step forward while the
			// other goes back.
			float fMov = timer * moveAmount;
			feet1.localPosition = new Vector3 (feet1.localPosition.x, feet1.localPosition.y, fMov);
			feet2.localPosition = new Vector3 (feet2.localPosition.x, feet2.localPosition.y, -fMov);
			if (myManager.IsHitting == false) {
				hand1.localPosition = new Vector3 (hand1.localPosition.x, hand1.localPosition.y, fMov);
				hand2.localPosition = new Vector3 (hand2.localPosition.x, hand2.localPosition.y, -fMov);
			}
		} else {
			if(step == 1)
			{
				// Normalised progress through one death stage. It is clamped to 1 so the last
				// frame lands exactly on the target pose before DeadStep resets it to 0.
				deadTimer += Time.deltaTime / deadAnimDur;
				if(deadTimer >= 1)
				{
					deadTimer = 1;
				}
				for (int i = 0; i < pieces.Length; i++) {
					pieces[i].t.localPosition = Vector3.Lerp(pieces[i].Pos0, pieces[i].pos1, deadTimer);
					pieces[i].t.localEulerAngles = Vector3.Lerp(pieces[i].Rot0, pieces[i].rot1, deadTimer);
				}
				if(deadTimer >= 1)
				{
					DeadStep();
				}
			}
			else if(step == 2)
			{
				deadTimer += Time.deltaTime / deadAnimDur;
				if(deadTimer >= 1)
				{
					deadTimer = 1;
				}
				for (int i = 0; i < pieces.Length; i++) {
					pieces[i].t.localPosition = Vector3.Lerp(pieces[i].pos1, pieces[i].pos2, deadTimer);
					pieces[i].t.localEulerAngles = Vector3.Lerp(pieces[i].rot1, pieces[i].rot2, deadTimer);
				}
				if(deadTimer >= 1)
				{
					DeadStep();
				}
			}
		}
	}
	/// <summary>
	/// Advances the death sequence one stage. Step 0 disables the movers so they stop fighting the
	/// blend, and it stores the start pose. Steps 1 and 2 are entered from Update when their blend
	/// finishes, and reaching step 2 also ends the object.
	/// </summary>
	public void DeadStep()
	{
		if (step == 0) {
			headMov.enabled = false;
			bodyMov.enabled = false;
			for (int i = 0; i <pieces.Length; i++) {
				pieces[i].Pos0 = pieces[i].t.localPosition;
				pieces[i].Rot0 = pieces[i].t.localEulerAngles;
			}
		} else if (step == 2) {
			for (int i = 0; i <pieces.Length; i++) {
				EffectThing et = (EffectThing)PoolOfThings.instance.GetThing (PEffect.blood1).MainScript;
				et.Set (pieces [i].t.position);
				EffectThing et2 = (EffectThing)PoolOfThings.instance.GetThing (PEffect.blood2).MainScript;
				et2.Set (pieces [i].t.position);
				Destroy (gameObject);
			}
		}
		step++;
		deadTimer = 0;
	}
}
