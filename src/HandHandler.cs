/*
 * Drives a hand rig: setting WieldItem drops the old item, attaches the new one and picks its
 * HandAnim, whose states give the rest pose. Setting IsMoving to true plays the animation's
 * per-second rotations and offsets in Update for its duration; then IsMoving is cleared, restoring
 * the rest pose and calling the item's shot-end callback.
 */
using UnityEngine;

public class HandHandler : MonoBehaviour
{
    //TRANSFORMS
    public Transform handPoint;

    public Transform rightHandX;
    public Transform rightHandY;    
    public Transform rightHandZ;
    public Transform rightHandRot;

    public Transform leftHandX;
    public Transform leftHandY;    
    public Transform leftHandZ;
    public Transform leftHandRot;

    public Transform itemX;
    public Transform itemY;    
    public Transform itemZ;
    public Transform itemRot;

   

    //STATES
    HandAnim curAnim;
    /// <summary>
    /// items.none marks an empty hand; the WieldItem setter keeps CurItem in step with the held
    /// item.
    /// </summary>
    items curItem;
    Item wieldItem;
    bool isMoving;
    float moveTimer;

    //COMPONENTS
    Transform transform;

    #region PROPERTIES
    public HandAnim CurAnim
    {
        get { return curAnim; }
        // Every assignment of an animation snaps the rig back to that animation's rest pose.
        private set { curAnim = value; ResetStates(); }
    }

    public items CurItem
    {
        get { return curItem; }
        private set { curItem = value; }
    }

    public Item WieldItem
    {
        get { return wieldItem; }

        set {
            // If the held item's Drop returns false the swap is cancelled; an exception from Drop
            // is swallowed and the swap goes on.
            if (CurItem != items.none)
            {
                try{
                    if (!wieldItem.Drop())
                        return;
                }catch{
                    
                }
            }

            wieldItem = value;

            if (wieldItem == null)
            {
                CurItem = items.none;
            }
            else
            {
                CurItem = WieldItem.myType;
                WieldItem.SetToHand(handPoint, this, transform);
            }

            // The animation is chosen after CurItem is updated, so an empty hand gets the
            // animation for items.none.
            CurAnim = ItemManager.instance.GetAnim(CurItem);
        }
    }

    public bool IsMoving
    {
        get { return isMoving; }
        set { 
            
            // Only a real change acts: starting arms the timer with the animation's duration and
            // calls OnShootBegin, stopping restores the pose and calls OnShootEnd, each callback
            // only when an item is held.
            if(isMoving != value)
            {
                isMoving = value;

                if (IsMoving)
                {
                    moveTimer = CurAnim.duration;
                    if (CurItem != items.none)
                    {
                        WieldItem.OnShootBegin();
                    }
                }
                else
                {
                    ResetStates();
                    if(CurItem != items.none)
                    {
                        WieldItem.OnShootEnd();
                    }
                }                
            }
        }
    }
    #endregion

    void Start()
    {
        // Clearing the item before the transform field is filled works, since a null item never
        // reaches SetToHand.
        WieldItem = null;
        transform = this.gameObject.transform;
    }

    public void OnInstantiate()
    {
        // Re-runs Start so a new instance can be reset to an empty hand.
        Start();
    }
	
	void Update ()
    {
		if(isMoving)
        {
            // Animation rates are per second; rotations go to the X, Y and Z pivots one axis each,
            // while position offsets go to the X pivots only.
            rightHandX.Rotate(new Vector3(CurAnim.rightHandMovement.rotation.x, 0, 0) * Time.deltaTime);
            rightHandY.Rotate(new Vector3(0, CurAnim.rightHandMovement.rotation.y, 0) * Time.deltaTime);
            rightHandZ.Rotate(new Vector3(0, 0, CurAnim.rightHandMovement.rotation.z) * Time.deltaTime);

            leftHandX.Rotate(new Vector3(CurAnim.leftHandMovement.rotation.x, 0, 0) * Time.deltaTime);
            leftHandY.Rotate(new Vector3(0, CurAnim.leftHandMovement.rotation.y, 0) * Time.deltaTime);
            leftHandZ.Rotate(new Vector3(0, 0, CurAnim.leftHandMovement.rotation.z) * Time.deltaTime);

            itemX.Rotate(new Vector3(CurAnim.itemMovement.rotation.x, 0, 0) * Time.deltaTime);
            itemY.Rotate(new Vector3(0, CurAnim.itemMovement.rotation.y, 0) * Time.deltaTime);
            itemZ.Rotate(new Vector3(0, 0, CurAnim.itemMovement.rotation.z) * Time.deltaTime);

            rightHandX.localPosition += CurAnim.rightHandMovement.position * Time.deltaTime;
            leftHandX.localPosition += CurAnim.leftHandMovement.position * Time.deltaTime;
            itemX.localPosition += CurAnim.itemMovement.position * Time.deltaTime;

            moveTimer -= Time.deltaTime;
            // When the timer runs out, clearing IsMoving resets the pose and fires OnShootEnd.
            if (moveTimer <= 0)
            {
                moveTimer = 0;
                IsMoving = false;
            }
        }
	}

    /// <summary>
    /// Places the X pivots and Rot transforms at the animation's rest state, then zeroes the
    /// rotation the X, Y and Z pivots built up while moving.
    /// </summary>
    public void ResetStates()
    {
        rightHandX.localPosition = CurAnim.rightHandState.position;
        rightHandRot.localEulerAngles = CurAnim.rightHandState.rotation;

        leftHandX.localPosition = CurAnim.leftHandState.position;
        leftHandRot.localEulerAngles = CurAnim.leftHandState.rotation;

        itemX.localPosition = CurAnim.itemState.position;
        itemRot.localEulerAngles = CurAnim.itemState.rotation;

        rightHandX.localEulerAngles = Vector3.zero;
        rightHandY.localEulerAngles = Vector3.zero;
        rightHandZ.localEulerAngles = Vector3.zero;

        leftHandX.localEulerAngles = Vector3.zero;
        leftHandY.localEulerAngles = Vector3.zero;
        leftHandZ.localEulerAngles = Vector3.zero;

        itemX.localEulerAngles = Vector3.zero;
        itemY.localEulerAngles = Vector3.zero;
        itemZ.localEulerAngles = Vector3.zero;
    }
    
}
