/*
 * Serializable value record of one achievement's text, sprites, requirements and progress.
 */
using UnityEngine;

[System.Serializable]
public struct AchievementData
{
    public achv id;
    public string[] name;
    public string[] description;
    public Sprite image;
    public Sprite imageGrey;
    public int[] intRequirements;
    /// <summary>
    /// Nothing here ties counter array lengths to requirement lengths.
    /// </summary>
    public int[] intCounter;
    public float[] floatRequirements;
    public float[] floatCounter;
    public bool isGot;
}
