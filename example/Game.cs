// Stand-in for the engine's player loop: builds the scenes, runs frames from typed commands and prints what a player sees.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Sits between typed commands and the engine: Run turns each command into input changes, frames of
/// Engine.Step or direct use of a control, and the handlers wired in the constructor print one line
/// to Out per scene load, sound, link, quit, watched text change and achievement.
/// </summary>
public class Game
{
    /// <summary>
    /// Each Step advances the engine by this many seconds, so "wait 50" runs 50 frames, 50 × 0.02 =
    /// 1 second of game time.
    /// </summary>
    public const float Dt = 0.02f;
    public TextWriter Out;
    /// <summary>
    /// quit is set only by the "quit" command; fresh is true from a scene build until the next
    /// Step, so Use can run one frame first when a control is used right after a load.
    /// </summary>
    bool quit, fresh;
    /// <summary>
    /// Program stops reading input as soon as this turns true, whether by command or because
    /// Application reports it has quit.
    /// </summary>
    public bool Quit { get { return quit || Application.HasQuit; } }

    /// <summary>
    /// owner decides whether the control can be reached: Use skips it when owner compares equal to
    /// null or is inactive in the hierarchy. run takes the command's value text, which buttons
    /// ignore.
    /// </summary>
    class Control { public GameObject owner; public string name; public Action<string> run; }
    List<Control> buttons = new List<Control>(), widgets = new List<Control>();
    /// <summary>
    /// Apart from key-binding, achievement-block and HUD texts, OnText prints only Text registered
    /// through Show; entries are compared by reference.
    /// </summary>
    HashSet<Text> shown = new HashSet<Text>(ReferenceEqualityComparer.Instance);
    /// <summary>
    /// Maps each watched TextMesh to the text last printed, so Poll reports a mesh only when its
    /// text differs from the stored one.
    /// </summary>
    Dictionary<TextMesh, string> meshes = new Dictionary<TextMesh, string>(ReferenceEqualityComparer.Instance);
    /// <summary>
    /// Last KeyCode seen for each key-binding text; OnText prints such a text only when its binding
    /// differs from this.
    /// </summary>
    Dictionary<Text, KeyCode> keys = new Dictionary<Text, KeyCode>(ReferenceEqualityComparer.Instance);
    static CultureInfo Inv = CultureInfo.InvariantCulture;

    public Game(TextWriter output)
    {
        Out = output;
        Engine.Reset();
        // Each builder runs only when SceneManager loads that index, wrapped by Load so the scene
        // line is printed and stale controls are pruned first.
        SceneManager.SetBuilder(0, () => Load(0, Scene0.Build));
        SceneManager.SetBuilder(1, () => Load(1, Scene1.Build));
        SceneManager.SetBuilder(2, () => Load(2, Scene2.Build));
        // Sounds with no clip, or with a clip named "none", produce no output line.
        AudioSource.played += s => { if (s.clip != null && s.clip.name != "none") Out.WriteLine("sound " + s.clip.name); };
        Text.changed += OnText;
        Application.urlOpened += u => Out.WriteLine("link " + u);
        Application.quitting += () => Out.WriteLine("quit");
        // Loading scene 0 runs its builder; the Step after it runs the first frame, so startup
        // output appears before the first command is read.
        SceneManager.LoadScene(0);
        Step();
    }

    void Load(int i, Action<Game> build)
    {
        // Text mesh changes left by the outgoing scene are printed before the "scene" line.
        Poll();
        fresh = true;
        // Entries whose objects compare equal to null are dropped, so commands cannot reach
        // controls from the unloaded scene.
        shown.RemoveWhere(t => t == null);
        buttons.RemoveAll(c => c.owner == null);
        widgets.RemoveAll(c => c.owner == null);
        Out.WriteLine("scene " + i);
        build(this);
    }

    public void AddButton(GameObject owner, string name, Action click)
    {
        buttons.Add(new Control { owner = owner, name = name, run = v => click() });
    }

    public void AddWidget(string name, Slider w)
    {
        // The value is parsed with the invariant culture, so "set ambient 0.5" reads 0.5 on any
        // locale; onValueChanged is invoked by hand so listeners such as SettingManager see the
        // new value.
        widgets.Add(new Control { owner = w.gameObject, name = name, run = v => { w.value = F(v); w.onValueChanged.Invoke(w.value); } });
    }

    public void AddWidget(string name, Toggle w)
    {
        // "1", and "true" or "on" in any letter case, turn the toggle on; any other value,
        // including the default "0", turns it off.
        widgets.Add(new Control { owner = w.gameObject, name = name, run = v => { w.isOn = v == "1" || v.ToLower() == "true" || v.ToLower() == "on"; w.onValueChanged.Invoke(w.isOn); } });
    }

    public void AddWidget(string name, Dropdown w)
    {
        // A non-numeric value makes int.Parse throw, which Use catches and records.
        widgets.Add(new Control { owner = w.gameObject, name = name, run = v => { w.value = int.Parse(v); w.onValueChanged.Invoke(w.value); } });
    }

    public void Achieved(Achievement a)
    {
        // The name array is indexed by the current language, falling back to index 0 when no
        // SettingManager exists.
        Out.WriteLine("achievement " + a.name[SettingManager.instance != null ? (int)SettingManager.instance.currentSettings.language : 0]);
    }

    public void Show(Text t) { shown.Add(t); }
    public void Show(TextMesh t) { meshes[t] = t.text; }

    public void Run(string line)
    {
        // Splitting on null separators with RemoveEmptyEntries splits on any whitespace and drops
        // repeats: "  tap   W " gives ["tap", "W"].
        string[] a = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        string arg = a.Length > 1 ? a[1] : "";
        KeyCode k;
        switch (a[0].ToLower())
        {
            case "press": if (Key(arg, out k)) Input.SetKey(k, true); break;
            case "release": if (Key(arg, out k)) Input.SetKey(k, false); break;
            // The key is held for one frame and released for one, so a tap always costs two Steps.
            case "tap": if (Key(arg, out k)) { Input.SetKey(k, true); Step(); Input.SetKey(k, false); Step(); } break;
            // Both axes are set before the single frame; a missing Y value means 0.
            case "mouse": Input.SetAxis("Mouse X", F(arg)); Input.SetAxis("Mouse Y", a.Length > 2 ? F(a[2]) : 0); Step(); break;
            // Without a count one frame runs; the loop stops early once Quit is true.
            case "wait": for (int n = a.Length > 1 ? int.Parse(arg) : 1; n > 0 && !Quit; n--) Step(); break;
            case "click": Use(buttons, arg, ""); break;
            case "set": Use(widgets, arg, a.Length > 2 ? a[2] : "0"); break;
            case "goto": Goto(arg); break;
            case "status": Status(); break;
            case "quit": quit = true; Out.WriteLine("quit"); break;
            default: Out.WriteLine("unknown command: " + a[0]); break;
        }
    }

    void Step()
    {
        fresh = false;
        Engine.Step(Dt);
        Poll();
    }

    /// <summary>
    /// Iterates over a copy of the keys because entries are reassigned and removed inside the loop.
    /// </summary>
    void Poll()
    {
        foreach (var m in new List<TextMesh>(meshes.Keys))
        {
            if (meshes[m] != m.text) { meshes[m] = m.text; Out.WriteLine("text " + m.gameObject.name + ": " + m.text); }
            if (m == null) meshes.Remove(m);
        }
    }

    /// <summary>
    /// Checks three cases in order: a text with a SettingKeyCoder, the description text of an
    /// achievement block, then a text that is shown and active in the hierarchy or is one of
    /// ClientManager's four HUD texts. Any other text change prints nothing.
    /// </summary>
    void OnText(Text t)
    {
        // b is the AchviemenetBlock on the text's parent, or null for a text with no parent.
        var b = t.transform.parent != null ? t.transform.parent.GetComponent<AchviemenetBlock>() : null;
        var c = ClientManager.instance;
        var k = t.GetComponent<SettingKeyCoder>();
        KeyCode old;
        if (k != null)
        {
            // The first change of a key text only records its binding; later ones print when it
            // differs, for example W recorded, then E printed.
            if (keys.TryGetValue(t, out old) && old != k.kC) Print(t);
            keys[t] = k.kC;
        }
        else if (b != null && t == b.aDescription)
            Out.WriteLine("text " + b.name + ": " + b.aName.text + " - " + t.text + " (" + (b.icon.sprite != null ? b.icon.sprite.name : "") + ")");
        else if ((shown.Contains(t) && t.gameObject.activeInHierarchy) || (c != null && (t == c.useFaderTxt || t == c.PickFaderTxt || t == c.notifyTxt || t == c.ggTxt)))
            Print(t);
    }

    /// <summary>
    /// Newlines become " / " so each text stays on one output line.
    /// </summary>
    void Print(Text t) { Out.WriteLine("text " + t.gameObject.name + ": " + t.text.Replace("\n", " / ")); }

    bool Key(string s, out KeyCode k)
    {
        // Numeric text is refused because Enum.TryParse also accepts any integer: "w" parses
        // case-insensitively to W, while "65" is refused.
        if (Enum.TryParse(s, true, out k) && !int.TryParse(s, out _)) return true;
        Out.WriteLine("unknown key: " + s);
        return false;
    }

    /// <summary>
    /// Takes the first control with that name whose owner is alive and active. Where several slides
    /// share a name, as the menu buttons do, only the copy on an active slide is used.
    /// </summary>
    void Use(List<Control> list, string name, string value)
    {
        foreach (var c in list)
            if (c.name == name && c.owner != null && c.owner.activeInHierarchy)
            {
                // Right after a scene build, one frame runs before the control is used.
                if (fresh) Step();
                // Exceptions go to Engine.Exceptions and stderr, so a failing control does not end
                // the session.
                try { c.run(value); }
                catch (Exception e) { Engine.Exceptions.Add(e.ToString()); Console.Error.WriteLine(e); }
                // Flush and Poll run right after the action, so its effects appear before the next
                // command.
                Engine.Flush();
                Poll();
                return;
            }
        Out.WriteLine("no " + name + " here");
    }

    /// <summary>
    /// Places the player 1.5 units short of the target along the level line from player to target,
    /// facing it. With the player at (0,0,0) and the target at (3,1,4), the direction is
    /// (0.6,0,0.8), the position x 2.1 and z 2.8, and the yaw atan2(0.6, 0.8) ≈ 36.9°.
    /// </summary>
    void Goto(string name)
    {
        GameObject go = GameObject.Find(name);
        PlayerManager p = ClientManager.instance != null ? ClientManager.instance.myManager : null;
        if (go == null || p == null) { Out.WriteLine("cannot go to " + name); return; }
        Vector3 d = go.transform.position - p.transform.position;
        d.y = 0;
        // When the target is almost straight above or below, forward is used instead of
        // normalizing a near-zero vector.
        d = d.magnitude < 0.01f ? Vector3.forward : d.normalized;
        // eye is the view's height above the player's origin; subtracting it from the target's y
        // puts the view level with the target.
        float eye = p.rayer.transform.position.y - p.transform.position.y;
        Vector3 at = go.transform.position - d * 1.5f;
        p.transform.position = new Vector3(at.x, go.transform.position.y - eye, at.z);
        p.transform.eulerAngles = new Vector3(0, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
        p.rayer.transform.localEulerAngles = Vector3.zero;
        Rigidbody rb = p.GetComponent<Rigidbody>();
        // Velocity is cleared so earlier motion does not carry the player away from the new spot.
        if (rb != null) rb.velocity = Vector3.zero;
    }

    void Status()
    {
        int scene = SceneManager.GetActiveScene().buildIndex;
        Out.WriteLine("status scene " + scene + " slide " + (MenuView.instance != null ? MenuView.instance.curSlide.ToString() : "-")
            + " cursor " + Cursor.lockState + (Cursor.visible ? " visible" : " hidden"));
        PlayerManager p = ClientManager.instance != null ? ClientManager.instance.myManager : null;
        // The player, heat and bear lines are printed only in scene 2 with a player present.
        if (scene == 2 && p != null)
        {
            HandHandler h = p.GetComponent<HandHandler>();
            HeatManager hm = UnityEngine.Object.FindObjectOfType<HeatManager>();
            FirePlaceBehaviour fp = UnityEngine.Object.FindObjectOfType<FirePlaceBehaviour>();
            Out.WriteLine("player " + p.transform.position + " yaw " + N(p.transform.eulerAngles.y) + " item " + (h != null ? h.CurItem.ToString() : "-")
                + " hp " + N(p.hp) + " drunkness " + N(p.drunkness) + " sieniness " + N(p.sieniness));
            Out.WriteLine("heat room " + (hm != null ? N(hm.CurHeat) : "-") + " fireplace " + (fp != null ? N(fp.CurHeat) : "-")
                + " bears " + UnityEngine.Object.FindObjectsOfType<BearManager>().Length);
        }
        var got = new List<string>();
        AchievementManager am = AchievementManager.instance;
        int l = SettingManager.instance != null ? (int)SettingManager.instance.currentSettings.language : 0;
        // Index 0 is skipped; in the scene 1 table that row holds only dashes.
        if (am != null)
            for (int i = 1; i < am.achievements.Length; i++)
                if (am.achievements[i].GetAchievementData().isGot) got.Add(am.achievements[i].name[l]);
        Out.WriteLine("achievements " + (got.Count > 0 ? string.Join(", ", got) : "none"));
    }

    /// <summary>
    /// Both helpers use the invariant culture: "0.5" parses and 12.345 prints as "12.3" on any
    /// locale.
    /// </summary>
    static float F(string s) { return float.Parse(s, Inv); }
    static string N(float f) { return f.ToString("0.0", Inv); }
}
