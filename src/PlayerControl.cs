/*
 * Maps input commands onto one player object: moving, turning, jumping, toggling isCroaching, and
 * picking, dropping or using what a ray hits. Start caches the sibling PlayerManager, HandHandler,
 * FeetMovement and Rigidbody, and most commands then need them. Pick and use cast from the
 * manager's Rayer and take the script from the hit collider or its rigidbody. Jumps spend a
 * counter that only ResetJumpCounter refills.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {
    public float moveSpeed = 1;
    public float jumpForce = 1;
    public int jumpCount = 1;
    // An Item of type none that stands for the empty hand, so that doors and the boombox can be used.
    public Item bareHand;

    int jumpCounter;
    bool isCroaching;
    PlayerManager myManager;
    HandHandler myHand;
    FeetMovement myFeet;
    Rigidbody myRB;

    public bool IsCroaching { get { return isCroaching; } }

    void Start () {
        myManager = GetComponent<PlayerManager>();
        myHand = GetComponent<HandHandler>();
        myFeet = GetComponent<FeetMovement>();
        myRB = GetComponent<Rigidbody>();
    }

    /// <summary>
    /// Refills jumps to jumpCount, so with jumpCount 2 two jumps are allowed before the next call,
    /// and restarts the JumpHeight mark at the current y.
    /// </summary>
    public void ResetJumpCounter() {
        jumpCounter = jumpCount;
        myManager.JumpHeight = transform.position.y;
    }

    public void DoInput(iType input) {
        DoInput(input, 1);
    }

    /// <summary>
    /// amount scales only the two look commands: amount 2 at sensitivity 3 turns 6 degrees.
    /// </summary>
    public void DoInput(iType input, float amount) {
        float sensitivity = SettingManager.instance.currentSettings.mouseSensitivy;
        RaycastHit hit;
        switch (input) {
            case iType.forward: Move(transform.forward); break;
            case iType.backward: Move(-transform.forward); break;
            case iType.right: Move(transform.right); break;
            case iType.left: Move(-transform.right); break;
            case iType.lookHor:
                transform.Rotate(new Vector3(0, amount * sensitivity, 0));
                break;
            case iType.lookVer:
                // Pitch turns only the Rayer's transform, not the body; the minus sign makes a
                // positive amount tilt it up.
                myManager.rayer.transform.Rotate(new Vector3(-amount * sensitivity, 0, 0));
                break;
            case iType.jump:
                if (jumpCounter > 0) {
                    jumpCounter--;
                    myRB.AddForce(Vector3.up * jumpForce, ForceMode.Impulse);
                }
                break;
            case iType.croach:
                isCroaching = !isCroaching;
                break;
            case iType.shoot:
                myHand.IsMoving = true;
                break;
            case iType.pick:
                if (Cast(myManager.rayer.pickable, out hit)) {
                    myHand.WieldItem = OnHit<Item>(hit);
                }
                break;
            case iType.drop:
                myHand.WieldItem = null;
                break;
            case iType.use:
                if (Cast(myManager.rayer.usable, out hit)) {
                    Interract inter = OnHit<Interract>(hit);
                    // With items.none in hand, bareHand is passed instead of the hand's own item.
                    Item held = myHand.CurItem == items.none ? bareHand : myHand.WieldItem;
                    inter.TryInteraction(held, held.solidCol, hit.point);
                }
                break;
        }
    }

    void Move(Vector3 dir) {
        // Moves the transform directly, scaled by frame time: moveSpeed 2 over a 0.5 s frame moves
        // 1 unit.
        transform.position += dir * moveSpeed * Time.deltaTime;
        myFeet.DoMovement();
    }

    // The script on the collider that was hit, or else on its rigidbody.
    T OnHit<T>(RaycastHit hit) where T : Component {
        T found = hit.collider.GetComponent<T>();
        if (found == null) found = hit.collider.attachedRigidbody.GetComponent<T>();
        return found;
    }

    bool Cast(LayerMask mask, out RaycastHit hit) {
        Rayer rayer = myManager.rayer;
        return Physics.Raycast(rayer.rayPoint.position, rayer.rayPoint.forward, out hit, rayer.distance, mask.value);
    }
}
