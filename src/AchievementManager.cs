/*
 * Keeps one persistent registry of achievements and routes progress updates to them by index. Each
 * public operation has an achv overload that casts to int and an int overload that indexes
 * achievements directly. Indexing the array element matters, because Achievement is a struct and a
 * copy would lose the change. Start numbers each entry with Setup, so updates sent before Start
 * find no counters.
 */
using UnityEngine;

using UnityEngine.Events;

public class AchievementManager : MonoBehaviour
{
    public static AchievementManager instance;

    [System.Serializable]
    public class AchievementEvent : UnityEvent<Achievement> { }
    public AchievementEvent OnAchievementGot;

    public Achievement[] achievements;

    void Awake()
    {
        // A second manager destroys its own object, so the first keeps its progress and listeners.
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

    void Start()
    {
        for (int i = 0; i < achievements.Length; i++)
        {
            achievements[i].Setup(i);
        }
    }

    public void AddIntToAchievement(achv achievement, int slot, int amount)
    {
        AddIntToAchievement((int)achievement, slot, amount);
    }

    public void AddIntToAchievement(int achievement, int slot, int amount)
    {
        // An index outside the array or a slot past the requirement arrays throws
        // IndexOutOfRangeException.
        achievements[achievement].AddInt(slot, amount);
    }

    public void AddFloatToAchievement(achv achievement, int slot, float amount)
    {
        AddFloatToAchievement((int)achievement, slot, amount);
    }

    public void AddFloatToAchievement(int achievement, int slot, float amount)
    {
        achievements[achievement].AddFloat(slot, amount);
    }

    public void CompareIntAchievemet(achv achievement, int slot, int amount)
    {
        CompareIntAchievemet((int)achievement, slot, amount);
    }

    public void CompareIntAchievemet(int achievement, int slot, int amount)
    {
        achievements[achievement].CompareInt(slot, amount);
    }

    public void CompareFloatAchievemet(achv achievement, int slot, float amount)
    {
        CompareFloatAchievemet((int)achievement, slot, amount);
    }

    public void CompareFloatAchievemet(int achievement, int slot, float amount)
    {
        achievements[achievement].CompareFloat(slot, amount);
    }

    public AchievementData GetAchievementData(achv achievement)
    {
        return GetAchievementData((int)achievement);
    }
    public AchievementData GetAchievementData(int achievement)
    {
        return achievements[achievement].GetAchievementData();
    }

    public void SetAllAchievementData(achv achievement, AchievementData data)
    {
        SetAllAchievementData((int)achievement, data);
    }
    public void SetAllAchievementData(int achievement, AchievementData data)
    {
        achievements[achievement].SetAllData(data);
    }

    public void SetVariableAchievementData(achv achievement, AchievementData data)
    {
        SetVariableAchievementData((int)achievement, data);
    }
    /// <summary>
    /// Only counters and isGot are replaced here, keeping the Inspector-set names, images and
    /// requirements.
    /// </summary>
    public void SetVariableAchievementData(int achievement, AchievementData data)
    {
        achievements[achievement].SetVariableData(data);
    }
}
