/*
 * Publishes itself as the static instance and caches its transform in a public field on Start.
 */
using UnityEngine;

public class SceneCamera : MonoBehaviour
{
    public static SceneCamera instance;

    public Transform transform;

    void Start()
    {
        transform = gameObject.transform;
        instance = this;
    }
}
