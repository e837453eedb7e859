/*
 * Holds one achievement's requirements and progress as a struct, so callers must change it through
 * its array element rather than a copy. Setup sizes the counters to match the requirement arrays.
 * AddInt and AddFloat accumulate progress, CompareInt and CompareFloat record a value only once it
 * reaches the requirement, and each then checks whether every counter meets its requirement,
 * firing the manager's event once. GetAchievementData and the two setters move state to and from
 * AchievementData.
 */
using UnityEngine;

[System.Serializable]
public struct Achievement
{
    public string[] name;
    public string[] description;

    public Sprite image;
    public Sprite imageGrey;

    public int[] intRequirements;
    private int[] intCounter;

    public float[] floatRequirements;
    private float[] floatCounter;

    bool isGot;

    achv id;

    public void Setup(int slot)
    {
        intCounter = new int[intRequirements.Length];
        floatCounter = new float[floatRequirements.Length];
        // The id is the array index, so the achv values must follow the manager's array order.
        id = (achv)slot;
    }

    public void CompareInt(int slot, int amount)
    {
        // Example: with requirement 10, an amount of 7 is ignored but 12 is stored, which then
        // satisfies that slot.
        if (intRequirements[slot] <= amount)
        {
            intCounter[slot] = amount;
            CheckAchieved();
        }
    }

    public void CompareFloat(int slot, float amount)
    {
        if (floatRequirements[slot] <= amount)
        {
            floatCounter[slot] = amount;
            CheckAchieved();
        }
    }

    public void AddInt(int slot, int amount)
    {
        intCounter[slot] += amount;
        CheckAchieved();
    }

    public void AddFloat(int slot, float amount)
    {
        floatCounter[slot] += amount;
        CheckAchieved();
    }

    void CheckAchieved()
    {
        if (!isGot && CheckRequirements())
        {
            isGot = true;
            // The event receives a copy of this struct as it is at that moment.
            AchievementManager.instance.OnAchievementGot.Invoke(this);
        }
    }

    bool CheckRequirements()
    {
        for (int i = 0; i < intCounter.Length; i++)
        {
            if (intCounter[i] < intRequirements[i])
            {
                return false;
            }
        }
        for (int i = 0; i < floatCounter.Length; i++)
        {
            if (floatCounter[i] < floatRequirements[i])
            {
                return false;
            }
        }
        return true;
    }

    public AchievementData GetAchievementData()
    {
        // The arrays are shared by reference, not copied, so changing them through the returned
        // data changes this achievement.
        return new AchievementData
        {
            id = id,
            name = name,
            description = description,
            image = image,
            imageGrey = imageGrey,
            intRequirements = intRequirements,
            intCounter = intCounter,
            floatRequirements = floatRequirements,
            floatCounter = floatCounter,
            isGot = isGot
        };
    }

    public void SetAllData(AchievementData data)
    {
        id = data.id;
        name = data.name;
        description = data.description;
        image = data.image;
        imageGrey = data.imageGrey;
        isGot = data.isGot;
        intRequirements = data.intRequirements;
        intCounter = data.intCounter;
        floatRequirements = data.floatRequirements;
        floatCounter = data.floatCounter;
    }

    public void SetVariableData(AchievementData data)
    {
        intCounter = data.intCounter;
        floatCounter = data.floatCounter;
        isGot = data.isGot;
    }
}
