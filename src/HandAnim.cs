/*
 * Plain serializable data: a duration plus six position and rotation pairs for the right hand,
 * left hand and item.
 */
using UnityEngine;

[System.Serializable]
public struct HandState
{
    public Vector3 position, rotation;
}

[System.Serializable]
public struct HandAnim
{
    public float duration;
    public HandState rightHandMovement, leftHandMovement, itemMovement;
    public HandState rightHandState, leftHandState, itemState;
}
