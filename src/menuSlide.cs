/*
 * Serializable data for one menu slide: a RectTransform with offsets, position, rotation, a target
 * slide and a UnityEvent.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public struct menuSlide
{
    public RectTransform myRect;
    public Vector2 offSetMax, offSetMin;
    public Vector3 position, rotation;
    public slide targetSlide;
    public UnityEvent beginEvent;
}
