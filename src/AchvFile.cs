/*
 * Serializable class wrapping one list of bool flags named isGot.
 */
using System.Collections.Generic;

[System.Serializable]
public class AchvFile
{
    public List<bool> isGot;
}
