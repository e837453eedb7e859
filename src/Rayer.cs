/*
 * Settings for a ray: a start transform, a length and three layer masks.
 */
using UnityEngine;

public class Rayer : MonoBehaviour {
    public Transform rayPoint;
    public float distance;
    public LayerMask allToCheck;
    public LayerMask usable;
    public LayerMask pickable;
}
