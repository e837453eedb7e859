/*
 * A serializable pairing of a UI Text with an array of strings.
 */
using UnityEngine.UI;

[System.Serializable]
public struct lanq
{
    public Text target;
    public string[] txt;
}
