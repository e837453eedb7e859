/*
 * Shows a localized text on this object's TextMesh: Load makes it opaque black and picks the entry
 * of txt for the current language.
 */
using UnityEngine;

public class MenuLoader : MonoBehaviour
{
    public static MenuLoader instance;

    public string[] txt;

    TextMesh myTxt;

    void Start()
    {
        instance = this;
        myTxt = GetComponent<TextMesh>();
    }

    public void Load()
    {
        myTxt.color = new Color(0, 0, 0, 1);
        myTxt.text = txt[(int)SettingManager.instance.currentSettings.language];
    }
}
