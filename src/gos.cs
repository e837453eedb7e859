/*
 * A serializable struct holding one array of GameObjects.
 */
using UnityEngine;

[System.Serializable]
public struct gos
{
    public GameObject[] g;
}
