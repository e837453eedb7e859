/*
 * Persistent singleton that applies the chosen language to registered UI texts and key-binding
 * labels, and serves localized input names and notifications. The input name and notification
 * tables are indexed by an enum value first, then by the language index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LanguageManager : MonoBehaviour {
    public static LanguageManager instance;
    List<SettingKeyCoder> buttonSettings = new List<SettingKeyCoder>();
    public lanq[] UITxts;
    public string[] ButtonChangeTxt;
    public StringArray[] inputNames;
    public StringArray[] notifications;

    void Awake() {
        if (instance != null && instance != this) {
            Destroy(this.gameObject);
        }
        else {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

	// Use this for initialization
	void Start () {
        UpdateLang();
	}

    public void UpdateLang() {
        try {
            // Falls back to English when the settings are unavailable.
            UpdateLang(SettingManager.instance.currentSettings.language);
        }
        catch {
            UpdateLang(lang.en);
        }
    }

    public void UpdateLang(lang langId) {
        UpdateLang((int)langId);
    }

    public void UpdateLang(int langId) {
        for (int i = 0; i < UITxts.Length; i++) {
            try {
                UITxts[i].target.text = UITxts[i].txt[langId];
            }
            catch {
                // A text lacking the requested language shows its first entry instead.
                UITxts[i].target.text = UITxts[i].txt[0];
            }
        }

        for (int i = 0; i < buttonSettings.Count; i++) {
            // Each key-binding label is looked up by that control's input type.
            buttonSettings[i].UpdateLanguage(inputNames[(int)buttonSettings[i].myInputType].s[langId]);
        }
    }

    public string GetInputName(iType iT) {
        return inputNames[(int)iT].s[(int)SettingManager.instance.currentSettings.language];
    }

    public string GetInputName(iType iT, lang l) {
        return inputNames[(int)iT].s[(int)l];
    }

    /// <summary>
    /// Registers the key-binding control so later language changes relabel it.
    /// </summary>
    public void SettingKeyCoderExists(SettingKeyCoder skc) {
        buttonSettings.Add(skc);
        skc.KC(skc.kC);
    }

    public string GetNotification(notification note) {
        return notifications[(int)note].s[(int)SettingManager.instance.currentSettings.language];
    }

}
