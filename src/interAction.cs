/*
 * A serializable pairing of item kinds with one UnityEvent.
 */
using UnityEngine.Events;

[System.Serializable]
public struct interAction
{
    public items[] actables;
    public UnityEvent action;
}
