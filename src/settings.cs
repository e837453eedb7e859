/*
 * Serializable settings data: three volumes, three flags, a language, sixteen KeyCode bindings and
 * two mouse options.
 */
using UnityEngine;

[System.Serializable]
public class settings
{
    public float ambientVolume, effectVolume, echoVolume;
    public bool autoSave, saveAchv, loadAchv;
    public lang language;

    public KeyCode forward, backward, left, right, jump, croach, shoot, use, pick, drop, panic, menu, lookUp, lookDown, lookLeft, lookRight;

    public bool mouseEnabled;
    public float mouseSensitivy;
}
