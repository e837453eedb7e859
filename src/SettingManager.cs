/*
 * Keeps the default and current settings, mirrors them into the settings UI and stores them as
 * JSON in the persistent data folder. LoadSettings reads the file or falls back to the defaults.
 * SetSetSetting then pushes the values into the widgets, the key coders, the audio and language
 * managers and the achievement system. GetSetSettings builds a fresh settings object from the
 * widgets, and SaveSettings writes it and applies it again. ChangeSetting applies single changes
 * at once when auto save is on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class SettingManager : MonoBehaviour
{
    public static SettingManager instance;
    
    public settings defaultSettings;
    public settings currentSettings;

    [Header("Values")]
    public Slider ambientVolumeI;
    public Slider effectVolumeI;
    public Slider echoVolumeI;
    public Toggle autoSaveI;
    public Toggle saveAchvI;
    public Toggle loadAchvI;
    public Dropdown languageI;

    [Header("Controls")]
    public SettingKeyCoder forwardI;
    public SettingKeyCoder backwardI;
    public SettingKeyCoder leftI;
    public SettingKeyCoder rightI;
    public SettingKeyCoder jumpI;
    public SettingKeyCoder croachI;
    public SettingKeyCoder shootI;
    public SettingKeyCoder useI;
    public SettingKeyCoder pickI;
    public SettingKeyCoder dropI;
    public SettingKeyCoder panicI;
    public SettingKeyCoder lookUpI;
    public SettingKeyCoder lookDownI;
    public SettingKeyCoder lookRightI;
    public SettingKeyCoder lookLeftI;
    public SettingKeyCoder menuI;

    public Toggle mouseEnabled;
    public Slider mouseSensitivy;

    [Header("Reset")]
    public Toggle resetSet;
    public Toggle resetAchv;

    public SelectButton selectButton;

    private void Awake()
    {
        if(instance != null && instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
        }

        // Loading in Awake lets other scripts read currentSettings in their Start, as MusicObject
        // does.
        LoadSettings();
    }

    public void ChangeSetting(int up)
    {
        // Int overload for UI events, cast to settingUpdate.
        ChangeSetting((settingUpdate)up);
    }

    public void ChangeSetting(settingUpdate up)
    {
        try
        {
            AudioBank.instance.GetAudio(transform.position, ae.menUButton);
        }
        catch { }

        // Without auto save nothing is applied here; changes wait for FullSave.
        if (currentSettings.autoSave)
        {
            switch (up)
            {
                // update values
                case settingUpdate.lang:
                    try
                    {
                        // Uses the dropdown index, not the saved language.
                        LanguageManager.instance.UpdateLang(languageI.value);
                    }
                    catch
                    {
                        Debug.Log("languagemanager not found");
                    }
                    break;

                case settingUpdate.volume:
                    try
                    {
                        AudioManager.instance.UpdateVolume(ambientVolumeI.value, effectVolumeI.value, echoVolumeI.value);
                    } 
                    catch 
                    {
                        Debug.Log("audiomanager not found");
                    }
                    break;

                case settingUpdate.key:

                    break;

                // achievements
                case settingUpdate.resetAch:
                    break;

                // reset
                case settingUpdate.resetSet:
                    // Writes the defaults to disk and reapplies them to the UI.
                    SaveSettings(defaultSettings);
                    break;
            }
        }
    }

    public void FullSave()
    {
        SaveSettings(GetSetSettings());
    }

    public void NonSaveExit()
    {
        // Saves the widget values only when auto save was on in the applied settings.
        if (currentSettings.autoSave)
        {
            SaveSettings(GetSetSettings());
        }
    }

    public void SetSetSetting(settings set)
    {
        // Set first, so the managers updated below read the new values.
        currentSettings = set;

        // Values
        ambientVolumeI.value = set.ambientVolume;
        effectVolumeI.value = set.effectVolume;
        echoVolumeI.value = set.echoVolume;
        autoSaveI.isOn = set.autoSave;
        saveAchvI.isOn = set.saveAchv;
        loadAchvI.isOn = set.loadAchv;
        // The dropdown index and the lang enum are cast in both directions, so their orders must
        // match.
        languageI.value = (int)set.language;
        try
        {
            LanguageManager.instance.UpdateLang();
        }
        catch
        {
            Debug.Log("languagemanager not found");
        }

        // Controls
        menuI.KC(set.menu);
        forwardI.KC(set .forward);
        backwardI.KC(set.backward);
        rightI.KC(set.right);
        leftI.KC(set.left);
        lookUpI.KC(set.lookUp);
        lookDownI.KC(set.lookDown);
        lookRightI.KC(set.lookRight);
        lookLeftI.KC(set.lookLeft);
        jumpI.KC(set.jump);
        croachI.KC(set.croach);
        useI.KC(set.use);
        shootI.KC(set.shoot);
        pickI.KC(set.pick);
        dropI.KC(set.drop);
        panicI.KC(set.panic);

        mouseEnabled.isOn = set.mouseEnabled;
        mouseSensitivy.value = set.mouseSensitivy;


        // updates
        try
        {
            AudioManager.instance.UpdateVolume(currentSettings.ambientVolume, currentSettings.effectVolume, currentSettings.echoVolume);
        }
        catch
        {
            Debug.Log("audiomanager not found");
        }

        // A set achievement reset toggle takes priority over loading and saving; it is cleared
        // before DoReset so that a later apply does not reset again.
        if (resetAchv.isOn == true)
        {
            try
            {
                resetAchv.isOn = false;
                AchievementSystem.instance.DoReset();
            }
            catch
            {
                Debug.Log("achievementmanager not found");
            }
        }
        else
        {
            // When both options are on, the load runs before the save.
            if (set.loadAchv)
            {
                try
                {
                    AchievementSystem.instance.DoMergedLoad();
                }
                catch
                {
                    print("settingmanager error with doing mergedload (achv)!");
                }
            }

            if (set.saveAchv)
            {
                
                try
                {
                    AchievementSystem.instance.DoSave();
                }
                catch
                {
                    print("settingmanager error with doing save (achv)!");
                }
            }
        }

        if(resetSet.isOn == true)
        {
            // The toggle must be cleared before SaveSettings, because SaveSettings calls this
            // method again with the defaults and a toggle still set would recurse without end.
            resetSet.isOn = false;
            SaveSettings(defaultSettings);
            print("resetted defaults");
            return;
        }

        // Reached when no settings reset was asked for; both reset toggles are left off.
        resetSet.isOn = false;
        resetAchv.isOn = false;
        currentSettings = set;

        return;
    }

    public settings GetSetSettings()
    {
        // A new object on each call, so the result never shares a reference with currentSettings
        // or defaultSettings.
        settings set = new settings();

        // Values
        set.ambientVolume = ambientVolumeI.value;
        set.effectVolume = effectVolumeI.value;
        set.echoVolume = echoVolumeI.value;
        set.autoSave = autoSaveI.isOn;
        set.saveAchv = saveAchvI.isOn;
        set.loadAchv = loadAchvI.isOn;
        set.language = (lang)languageI.value;

        // Controls
        set.forward = forwardI.kC;
        set.backward = backwardI.kC;
        set.right = rightI.kC;
        set.left = leftI.kC;
        set.lookUp = lookUpI.kC;
        set.lookDown = lookDownI.kC;
        set.lookRight = lookRightI.kC;
        set.lookLeft = lookLeftI.kC;
        set.jump = jumpI.kC;
        set.croach = croachI.kC;
        set.use = useI.kC;
        set.shoot = shootI.kC;
        set.pick = pickI.kC;
        set.drop = dropI.kC;
        set.panic = panicI.kC;
        set.menu = menuI.kC;

        set.mouseEnabled = mouseEnabled.isOn;
        set.mouseSensitivy = mouseSensitivy.value;

        return set;
    }

    public void SaveSettings(settings set)
    {
        currentSettings = set;

        // Fixed file name under Application.persistentDataPath; each save overwrites the whole
        // file.
        File.WriteAllText(Application.persistentDataPath + "/rullakebab.snowman", JsonUtility.ToJson(currentSettings));

        SetSetSetting(currentSettings);
    }

    public void LoadSettings()
    {
        settings set = defaultSettings;
        if (File.Exists(Application.persistentDataPath + "/rullakebab.snowman"))
        {
            try
            {
                settings loaded = JsonUtility.FromJson<settings>(File.ReadAllText(Application.persistentDataPath + "/rullakebab.snowman"));
                // A null result, or any exception while reading or parsing, keeps defaultSettings.
                if (loaded != null)
                {
                    set = loaded;
                }
            }
            catch
            {
                set = defaultSettings;
            }
        }

        SetSetSetting(set);
    }
}
