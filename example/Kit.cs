// Stand-in helper for the host: small builders both scene files use to make objects as the engine's editor would.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builders for Scene1 and Scene2. Every object made here is parented first and then given zero
/// local rotation and unit scale, so the positions passed in are relative to the parent.
/// </summary>
public static class Kit
{
    public static GameObject Obj(string name, Transform parent, Vector3 localPos)
    {
        GameObject go = new GameObject(name);
        Place(go.transform, parent, localPos);
        return go;
    }

    public static T Add<T>(string name, Transform parent, Vector3 localPos) where T : Component
    {
        return Obj(name, parent, localPos).AddComponent<T>();
    }

    /// <summary>
    /// Created with a RectTransform from the start, so the cast on return always holds.
    /// </summary>
    public static RectTransform Rect(string name, Transform parent)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        Place(go.transform, parent, Vector3.zero);
        return (RectTransform)go.transform;
    }

    public static Text Txt(string name, Transform parent, string text)
    {
        Text t = Rect(name, parent).gameObject.AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Shorthand for a box centred on the object; it is solid unless trigger is true.
    /// </summary>
    public static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false)
    {
        return Box(go, Vector3.zero, size, trigger);
    }

    public static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
    {
        BoxCollider b = go.AddComponent<BoxCollider>();
        b.center = center;
        b.size = size;
        b.isTrigger = trigger;
        return b;
    }

    public static AudioClip Clip(string name, float length = 0.5f)
    {
        return new AudioClip(name, length);
    }

    public static Sprite Spr(string name)
    {
        return new Sprite(name);
    }

    /// <summary>
    /// Passes through to Engine.Prefab; the scenes hand the returned object to spawners and pools
    /// as their template.
    /// </summary>
    public static GameObject Prefab(GameObject go)
    {
        return Engine.Prefab(go);
    }

    static void Place(Transform t, Transform parent, Vector3 localPos)
    {
        // With no parent the object stays at the root, where its local position is its world
        // position.
        if (parent != null) t.SetParent(parent);
        t.localPosition = localPos;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }
}
