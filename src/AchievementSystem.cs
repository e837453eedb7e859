/*
 * Keeps achievement unlocks in step between AchievementManager's live achievements and a JSON file
 * under Application.persistentDataPath, and shows the unlock popup. Unlock state moves as an
 * AchvFile holding one isGot flag per achievement index. CurAchvFile reads the live flags, Load
 * reads and pads the saved ones, Merge combines them, and SetAchvile writes a list back. The
 * saveAchv and loadAchv flags in SettingManager's current settings decide whether saving and
 * loading take effect.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AchievementSystem : MonoBehaviour {
    public static AchievementSystem instance;
    public string[] achvMsg;
    public Text achvText;
    public Image achvImg;
    public FadeImage fadeBC;
    public FadeImage fadeIcon;
    public FadeText fadeTxt;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    public void OnAchievementGot(Achievement achievement)
    {
        achvImg.sprite = achievement.image;
        // achvMsg holds one template per language. The localized name fills its {0} slot, and each
        // '¤' becomes a line break. Both arrays are indexed by the language enum value.
        achvText.text = string.Format(achvMsg[(int)SettingManager.instance.currentSettings.language], achievement.name[(int)SettingManager.instance.currentSettings.language]).Replace('¤', '\n');
        print(achievement.name[(int)SettingManager.instance.currentSettings.language]);

        // Each fade is reset before being switched on, so a popup that is still on screen restarts
        // from the beginning.
        fadeBC.Reset();
        fadeBC.IsOn = true;
        fadeTxt.Reset();
        fadeTxt.IsOn = true;
        fadeIcon.Reset();
        fadeIcon.IsOn = true;

        DoSave();
        AudioManager.instance.PlayAchievement();
    }

    public void DoSave() {
        // The merged list is written, so flags already saved stay set even when this session has
        // not earned them.
        if (SettingManager.instance.currentSettings.saveAchv)
            save(Merge());
    }

    public void DoPureLoad() {
        if (SettingManager.instance.currentSettings.loadAchv)
            SetAchvile(Load());
        else
            DoUnload();
    }
    public void DoMergedLoad() {
        if (SettingManager.instance.currentSettings.loadAchv)
            SetAchvile(Merge());
        else
            DoUnload();
    }

    /// <summary>
    /// Clears every live flag whose index is set in the saved file, leaving only unlocks earned in
    /// this session.
    /// </summary>
    private void DoUnload() {
        AchvFile cur = CurAchvFile();
        AchvFile loaded = Load();

        for (int i = 0; i < cur.isGot.Count; i++) {
            try {
                if (loaded.isGot[i])
                    cur.isGot[i] = false;
            }
            catch {
            }
        }

        SetAchvile(cur);
    }

    /// <summary>
    /// Applies and saves an all-false list sized to the achievement count, without checking the
    /// saveAchv setting.
    /// </summary>
    public void DoReset() {
        AchvFile resetted = new AchvFile();
        resetted.isGot = new List<bool>();

        for (int i = 0; i < AchievementManager.instance.achievements.Length; i++) {
            resetted.isGot.Add(false);
        }

        SetAchvile(resetted);
        save(resetted);
    }

    /// <summary>
    /// Per-index OR over the longer of the two lists; an index missing from one list is logged and
    /// counts as false. Example: live [true,false,false] and saved [false,false,true,true] give
    /// [true,false,true,true].
    /// </summary>
    AchvFile Merge() {
        AchvFile merged = new AchvFile();
        merged.isGot = new List<bool>();

        AchvFile cur = CurAchvFile();
        AchvFile loaded = Load();

        int curCount = cur.isGot.Count;
        if (curCount < loaded.isGot.Count)
            curCount = loaded.isGot.Count;

        for (int i = 0; i < curCount; i++) {
            try {
                if (cur.isGot[i]) {
                    merged.isGot.Add(true);
                    continue;
                }
            }
            catch {
                Debug.Log("achievementsystem merge curachv too short!");
            }

            try {
                if (loaded.isGot[i]) {
                    merged.isGot.Add(true);
                    continue;
                }
            }
            catch {
                Debug.Log("achievementsystem merge loadedAchv too short!");
            }

            merged.isGot.Add(false);
        }

        if(merged.isGot.Count != curCount)
            Debug.Log("achievementsystem merge is not same size as listcount");

        return merged;
    }

    AchvFile CurAchvFile() {
        AchvFile cur = new AchvFile();
        cur.isGot = new List<bool>();

        for (int i = 0; i < AchievementManager.instance.achievements.Length; i++) {
            cur.isGot.Add(AchievementManager.instance.achievements[i].GetAchievementData().isGot);
        }

        return cur;
    }
    /// <summary>
    /// Zeroes every float and int counter of each achievement before setting its flag. List entries
    /// beyond the achievement count are ignored, and missing ones become false.
    /// </summary>
    void SetAchvile(AchvFile settedAchv) {
        if (settedAchv.isGot.Count > AchievementManager.instance.achievements.Length)
            Debug.Log("Overflow happened at achievementsystem setachvile, setted longer than achievement count!");
        for (int i = 0; i < AchievementManager.instance.achievements.Length; i++) {
            AchievementData data = AchievementManager.instance.achievements[i].GetAchievementData();

            for (int ii = 0; ii < data.floatCounter.Length; ii++) {
                data.floatCounter[ii] = 0;
            }

            for (int ii = 0; ii < data.intCounter.Length; ii++) {
                data.intCounter[ii] = 0;
            }

            try {
                data.isGot = settedAchv.isGot[i];
            }
            catch {
                data.isGot = false;
                Debug.Log("achievementsystem setachieve settedavch shortter than achievement amount");
            }

            AchievementManager.instance.achievements[i].SetVariableData(data);
        }
    }
    /// <summary>
    /// A missing file gives an empty list and unreadable JSON gives a fresh AchvFile. Either way,
    /// the list is then padded with false up to the achievement count.
    /// </summary>
    AchvFile Load() {
        AchvFile savedAchv = new AchvFile();
        savedAchv.isGot = new List<bool>();

        if (File.Exists(Application.persistentDataPath + "/ananaseikuulupizzaan.snowman")) {
            try {
                savedAchv = JsonUtility.FromJson<AchvFile>(File.ReadAllText(Application.persistentDataPath + "/ananaseikuulupizzaan.snowman"));
            }
            catch {
                savedAchv = new AchvFile();
            }

            // Covers an AchvFile that comes back with no list.
            if (savedAchv.isGot == null)
                savedAchv.isGot = new List<bool>();
        }

        if (savedAchv.isGot.Count < AchievementManager.instance.achievements.Length) {
            for (int i = savedAchv.isGot.Count; i < AchievementManager.instance.achievements.Length; i++) {
                savedAchv.isGot.Add(false);
            }
        }

        return savedAchv;
    }
    void save(AchvFile savedAchv) {
        File.WriteAllText(Application.persistentDataPath + "/ananaseikuulupizzaan.snowman", JsonUtility.ToJson(savedAchv));
    }
}
