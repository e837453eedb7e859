/*
 * Spins the object continuously by speed degrees per second about its local axes.
 */
using UnityEngine;

public class RotateAroundXYZ : MonoBehaviour {

    public Vector3 speed;
    private Transform transform;

    void Start()
    {
        transform = gameObject.transform;
    }
    void Update()
    {
        transform.Rotate(speed * Time.deltaTime);
    }
}
