/*
 * Sinks a bear whose rigidbody enters this trigger; other colliders fall to the empty catch.
 */
using UnityEngine;

public class JarviBearer : MonoBehaviour {
    private void OnTriggerEnter(Collider colleisson) {
        try {
        colleisson.attachedRigidbody.GetComponent<BearManager>().Sink();
        }
        catch { }
    }
}
