/*
 * Serializable struct holding one AudioClip array, so arrays of it nest clips.
 */
using UnityEngine;

[System.Serializable]
public struct Audios
{
    public AudioClip[] c;
}
