// Stand-in for the engine's scene 0 (splash and exit screen), built in code as the editor would have set it up.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public static class Scene0
{
    public static void Build(Game g)
    {
        new GameObject("SplashScreen").AddComponent<SplashScreen>();
        GameObject s = new GameObject("Splash", typeof(RectTransform));
        s.AddComponent<Canvas>();
        SplashScreenFinder f = s.AddComponent<SplashScreenFinder>();
        esctoquit e = s.AddComponent<esctoquit>();
        e.ev = new UnityEvent();
        e.ev.AddListener(f.EndScreen);
        Kit.Txt("title", s.transform, "A sauna evening");
        Btn(g, s.transform, "continue", f.EndScreen);
        Btn(g, s.transform, "link", f.OpenLink);
    }

    static void Btn(Game g, Transform parent, string name, UnityAction call)
    {
        Button b = Kit.Txt(name, parent, name).gameObject.AddComponent<Button>();
        b.onClick.AddListener(call);
        g.AddButton(b.gameObject, name, b.onClick.Invoke);
    }
}
