/*
 * Holds the player's stats and its PlayerControl and Rayer links; each Add method shifts a stat by
 * a signed amount with no bounds, and Update raises JumpHeight whenever the body climbs above it.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour {
    public PlayerControl control;
    public Rayer rayer;
    public MeshRenderer[] notToShowMeshes;
    public float hp;
    public float drunkness;
    public float sieniness;

    // The highest y since the feet last touched ground (PlayerControl.ResetJumpCounter).
    public float JumpHeight { get; set; }

    void Update () {
        if (transform.position.y > JumpHeight)
            JumpHeight = transform.position.y;
    }

    public void AddHP(float amount) {
        hp += amount;
    }

    public void AddSieniness(float amount) {
        sieniness += amount;
    }

    public void AddDrunkness(float amount) {
        drunkness += amount;
    }
}
