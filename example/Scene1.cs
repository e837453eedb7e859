// Stand-in for the engine's scene 1 (the menu), built in code with the fields, events and data the editor would have held.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public static class Scene1
{
    /// <summary>
    /// Both are set at the start of each Build and read by T, B, Click, Sl and Tg; ui gathers every
    /// text that can switch language and is copied into LanguageManager once the build is done.
    /// </summary>
    static Game g;
    static List<lanq> ui;

    /// <summary>
    /// Per slide, in slide enum order, the offset that moves the slide off the canvas: ±1920
    /// sideways or ±1080 up or down. At build time slide 0 is the exception and starts at zero.
    /// </summary>
    static readonly Vector2[] Off = { new Vector2(-1920, 0), new Vector2(1920, 0), new Vector2(1920, 0), new Vector2(0, -1080),
        new Vector2(0, 1080), new Vector2(0, -1080), new Vector2(0, 1080), new Vector2(0, 1080) };
    /// <summary>
    /// Camera pose per slide; Pos[0] also places the camera rig's x node at build.
    /// </summary>
    static readonly Vector3[] Pos = { new Vector3(0, 1.5f, 0), new Vector3(0.5f, 1.5f, 0), new Vector3(1, 1.5f, 0), new Vector3(-0.5f, 1.5f, 0),
        new Vector3(1, 1.2f, 0.5f), new Vector3(0, 1.5f, 2), new Vector3(0, 1.5f, 0), new Vector3(0, 1.5f, 0) };
    static readonly Vector3[] Rot = { Vector3.zero, new Vector3(0, 60, 0), new Vector3(0, 120, 0), new Vector3(0, -60, 0),
        new Vector3(20, 120, 0), new Vector3(10, 0, 0), Vector3.zero, Vector3.zero };
    /// <summary>
    /// Each slide's targetSlide, in the same order as Off, Pos and Rot; all four arrays need one
    /// entry per slide.
    /// </summary>
    static readonly slide[] Target = { slide.empty, slide.main, slide.settings, slide.main, slide.controls, slide.main, slide.main, slide.main };

    /// <summary>
    /// Order matters: kc[i] is made for Keys[i], and the lines below hand kc[0] to forwardI, kc[1]
    /// to backwardI and so on through kc[15] to lookRightI.
    /// </summary>
    static readonly iType[] Keys = { iType.forward, iType.backward, iType.left, iType.right, iType.jump, iType.croach, iType.shoot, iType.use,
        iType.pick, iType.drop, iType.panic, iType.menu, iType.lookUp, iType.lookDown, iType.lookLeft, iType.lookRight };

    /// <summary>
    /// Each entry is split on '|' into an English and a Finnish name for
    /// LanguageManager.inputNames; the list has 18 names against 16 bound keys.
    /// </summary>
    static readonly string[] InputNames = { "Forward|Eteen", "Backward|Taakse", "Left|Vasemmalle", "Right|Oikealle", "Jump|Hyppää",
        "Crouch|Kyykisty", "Swing|Huitaise", "Use|Käytä", "Pick up|Poimi", "Drop|Pudota", "Look sideways|Katso sivulle",
        "Look up and down|Katso ylös ja alas", "Panic|Paniikki", "Menu|Valikko", "Look up|Katso ylös", "Look down|Katso alas",
        "Look left|Katso vasemmalle", "Look right|Katso oikealle" };

    // name en|fi, description en|fi, int requirement, float requirement; one row per achv value in enum order
    static readonly string[] Achvs = {
        "-|-|-|-||",
        "Stoker|Lämmittäjä|Put a log in the fireplace|Laita halko pesään|1|",
        "Fire keeper|Tulenvartija|Heat the fireplace to 100|Lämmitä pesä sataan asteeseen||100",
        "Strawberry red|Mansikanpunainen|Heat the fireplace to 300|Lämmitä pesä kolmeensataan asteeseen||300",
        "No more shivers|Ei enää palele|Warm the sauna to 60|Lämmitä sauna kuuteenkymmeneen asteeseen||60",
        "Time to step out|Pois lauteilta|Heat the sauna to 120|Lämmitä sauna 120 asteeseen||120",
        "Steam thrower|Löylynheittäjä|Throw steam ten times|Heitä löylyä kymmenen kertaa|10|",
        "Whisk time|Vihdan aika|Throw steam in a sauna of 80|Heitä löylyä 80 asteen saunassa||80",
        "Lumberjack|Metsuri|Fell a tree|Kaada puu|1|",
        "Deforestation|Metsäkato|Fell ten trees|Kaada kymmenen puuta|10|",
        "Splitter|Pilkkoja|Split logs into ten quarters|Pilko halkoja kymmeneksi neljännekseksi|10|",
        "Branch|Oksa|Hit the leaves of a tree|Lyö puun lehtiä|1|",
        "Treetop|Latva|Climb to the top of a standing tree|Kiipeä pystyssä olevan puun latvaan|1|",
        "Marksman|Tarkka-ampuja|Hit something with the rifle|Osu johonkin kiväärillä|1|",
        "Tough guy|Kovis|Break a window|Riko ikkuna|1|",
        "Bear hunter|Karhunkaataja|Kill a bear|Kaada karhu|1|",
        "Bear terror|Karhujen kauhu|Kill 25 bears|Kaada 25 karhua|25|",
        "Friendly fire|Omaa tulta|Kill a bear with a bear paw|Kaada karhu karhun kämmenellä|1|",
        "Murderer|Murhaaja|Kill a bather|Tapa saunoja|1|",
        "Serial killer|Sarjamurhaaja|Kill two bathers|Tapa kaksi saunojaa|2|",
        "Bait|Syötti|Let a bather blow up|Anna saunojan räjähtää|1|",
        "Mushroom|Sienestäjä|Eat a mushroom|Syö sieni|1|",
        "Cheers|Kippis|Drink a bottle|Juo pullo|1|",
        "Cannonball|Pommi|Land in the lake crouched from three metres|Hyppää järveen kyykyssä kolmesta metristä||3" };

    public static void Build(Game game)
    {
        g = game;
        // A new list on each load, because ui is static and would otherwise keep texts from an
        // earlier build.
        ui = new List<lanq>();
        // All managers share one "Managers" object, which also parents the audio sources and the
        // menu canvas.
        GameObject m = new GameObject("Managers");
        Transform mt = m.transform;
        AudioBank bank = m.AddComponent<AudioBank>();
        AudioManager au = m.AddComponent<AudioManager>();
        LanguageManager lm = m.AddComponent<LanguageManager>();
        AchievementManager am = m.AddComponent<AchievementManager>();
        AchievementSystem sys = m.AddComponent<AchievementSystem>();
        MenuView mv = m.AddComponent<MenuView>();
        SettingManager sm = m.AddComponent<SettingManager>();
        UIControls uic = m.AddComponent<UIControls>();
        m.AddComponent<LockScreen>();

        // echo, ambient2 and effect start with no clip; Source decides which sources play on awake
        // and which loop.
        au.echo = Source(mt, "echo", null);
        au.ambient1 = Source(mt, "ambient1", Kit.Clip("ambient1", 60));
        au.ambient2 = Source(mt, "ambient2", null);
        au.effect = Source(mt, "effect", null);
        au.achv1 = Source(mt, "achv1", Kit.Clip("achv1", 1));
        au.achv2 = Source(mt, "achv2", Kit.Clip("achv2", 1));
        // One Audios entry per ae name, in enum order, so bank.audios[i] belongs to (ae)i.
        // Lengths: karhuEPIC 30 s; karhuSounds, karhUChase and any name starting with loyly 3 s;
        // anything else 0.5 s.
        string[] sounds = Enum.GetNames(typeof(ae));
        bank.audios = new Audios[sounds.Length];
        for (int i = 0; i < sounds.Length; i++)
        {
            string n = sounds[i];
            bank.audios[i].c = new[] { Kit.Clip(n, n == "karhuEPIC" ? 30 : n == "karhuSounds" || n == "karhUChase" || n.StartsWith("loyly") ? 3 : 0.5f) };
        }
        // The AudioObject template does not play on awake; the bank receives its prefab to spawn
        // sounds from.
        GameObject ao = Kit.Obj("AudioObject", mt, Vector3.zero);
        ao.AddComponent<AudioSource>().playOnAwake = false;
        ao.AddComponent<AudioObject>();
        bank.audioObj = Kit.Prefab(ao);

        am.OnAchievementGot = new AchievementManager.AchievementEvent();
        // Listener order: Game.Achieved prints the achievement line before AchievementSystem
        // handles the event.
        am.OnAchievementGot.AddListener(g.Achieved);
        am.OnAchievementGot.AddListener(sys.OnAchievementGot);
        am.achievements = new Achievement[Achvs.Length];
        // Row i becomes the achievement for (achv)i, so the rows must follow the enum. Each row
        // splits into six parts; an empty fifth or sixth part gives an empty requirement array, so
        // "Fire keeper" gets no int requirement and floatRequirements [100]. Sprites are named
        // after the enum value, with "_grey" added for the locked image.
        for (int i = 0; i < Achvs.Length; i++)
        {
            string[] p = Achvs[i].Split('|');
            string n = ((achv)i).ToString();
            am.achievements[i] = new Achievement
            {
                name = new[] { p[0], p[1] }, description = new[] { p[2], p[3] }, image = Kit.Spr(n), imageGrey = Kit.Spr(n + "_grey"),
                intRequirements = p[4] == "" ? new int[0] : new[] { int.Parse(p[4]) },
                floatRequirements = p[5] == "" ? new float[0] : new[] { float.Parse(p[5]) }
            };
        }
        // One format string per language, in the same English-then-Finnish order as every name
        // array here.
        sys.achvMsg = new[] { "Achievement unlocked!¤{0}", "Saavutus avattu!¤{0}" };

        RectTransform canvas = Kit.Rect("MenuCanvas", mt);
        canvas.gameObject.AddComponent<Canvas>();
        mv.menuCanv = canvas.gameObject.AddComponent<CanvasScaler>();
        mv.changeTime = 0.5f;
        mv.menuSlides = new menuSlide[Target.Length];
        RectTransform[] s = new RectTransform[Target.Length];
        // Every slide stretches over the whole canvas through its 0..1 anchors. Slide 0 starts in
        // place and active; every other slide starts shifted by its Off entry and inactive.
        // Because each menuSlide stores the same offset for min and max, a slide moves without
        // changing size.
        for (int i = 0; i < s.Length; i++)
        {
            s[i] = Kit.Rect(((slide)i).ToString(), canvas);
            s[i].anchorMin = Vector2.zero;
            s[i].anchorMax = Vector2.one;
            s[i].offsetMax = s[i].offsetMin = i == 0 ? Vector2.zero : Off[i];
            mv.menuSlides[i] = new menuSlide { myRect = s[i], offSetMax = Off[i], offSetMin = Off[i], position = Pos[i], rotation = Rot[i],
                targetSlide = Target[i], beginEvent = new UnityEvent() };
            s[i].gameObject.SetActive(i == 0);
        }
        // Entering the achievements slide loads the achievement list; entering main calls
        // LockScreen(false) and entering empty calls LockScreen(true).
        mv.menuSlides[(int)slide.achievements].beginEvent.AddListener(mv.LoadAchievements);
        mv.menuSlides[(int)slide.main].beginEvent.AddListener(() => uic.LockScreen(false));
        mv.menuSlides[(int)slide.empty].beginEvent.AddListener(() => uic.LockScreen(true));

        T(s[0], "mainTitle", "Main menu", "Päävalikko");
        T(s[1], "settingsTitle", "Settings", "Asetukset");
        T(s[2], "controlsTitle", "Controls", "Näppäimet");
        T(s[3], "achievementsTitle", "Achievements", "Saavutukset");
        // The same five buttons go on each of the first four slides. Game.Use takes the first
        // active one by name, so a click reaches the copy on the visible slide. newgame swaps to
        // slide 5 before calling NewGame.
        for (int i = 0; i < 4; i++)
        {
            B(s[i], "newgame", "New game", "Uusi peli", () => mv.SwapSlide(5), mv.NewGame);
            B(s[i], "settings", "Settings", "Asetukset", () => mv.SwapSlide(1));
            B(s[i], "controls", "Controls", "Näppäimet", () => mv.SwapSlide(2));
            B(s[i], "achievements", "Achievements", "Saavutukset", () => mv.SwapSlide(3));
            B(s[i], "exit", "Exit", "Lopeta", mv.ExitGame);
        }

        Transform st = s[1];
        // The volume sliders range up to 1 and report settingUpdate.volume on change; sensitivity
        // ranges up to 10 and, with sm null, gets no listener.
        sm.ambientVolumeI = Sl(st, "ambient", "Ambient volume", "Taustaäänet", 1, sm);
        sm.effectVolumeI = Sl(st, "effect", "Effect volume", "Tehosteäänet", 1, sm);
        sm.echoVolumeI = Sl(st, "echo", "Music volume", "Musiikki", 1, sm);
        sm.mouseSensitivy = Sl(st, "sensitivity", "Mouse sensitivity", "Hiiren herkkyys", 10, null);
        // An up of -1 means no listener; only the two reset toggles notify SettingManager, each
        // with its own update code.
        sm.autoSaveI = Tg(st, "autosave", "Save changes at once", "Tallenna muutokset heti", sm, -1);
        sm.saveAchvI = Tg(st, "saveachv", "Save achievements", "Tallenna saavutukset", sm, -1);
        sm.loadAchvI = Tg(st, "loadachv", "Load achievements", "Lataa saavutukset", sm, -1);
        sm.mouseEnabled = Tg(st, "mouse", "Mouse look", "Hiirellä katsominen", sm, -1);
        sm.resetSet = Tg(st, "resetset", "Reset settings", "Palauta oletusasetukset", sm, (int)settingUpdate.resetSet);
        sm.resetAchv = Tg(st, "resetachv", "Reset achievements", "Nollaa saavutukset", sm, (int)settingUpdate.resetAch);
        T(st, "languageText", "Language", "Kieli");
        sm.languageI = Kit.Rect("language", st).gameObject.AddComponent<Dropdown>();
        // Any change of the dropdown index reports a language change; Game's set command supplies
        // the index as an integer.
        sm.languageI.onValueChanged.AddListener(v => sm.ChangeSetting((int)settingUpdate.lang));
        g.AddWidget("language", sm.languageI);
        B(st, "fullscreen", "Full screen", "Koko näyttö", mv.FullScreen);

        SettingKeyCoder[] kc = new SettingKeyCoder[Keys.Length];
        // One text per bindable action, named after its iType value. Its SettingKeyCoder makes
        // Game print it only when its binding changes, and clicking the name opens key selection
        // through SelectView.
        for (int i = 0; i < Keys.Length; i++)
        {
            string n = Keys[i].ToString();
            Text t = Kit.Txt(n, s[2], n);
            kc[i] = t.gameObject.AddComponent<SettingKeyCoder>();
            kc[i].myTxt = t;
            kc[i].myInputType = Keys[i];
            Click(t.gameObject, n, kc[i].SelectView);
        }
        sm.forwardI = kc[0]; sm.backwardI = kc[1]; sm.leftI = kc[2]; sm.rightI = kc[3]; sm.jumpI = kc[4]; sm.croachI = kc[5];
        sm.shootI = kc[6]; sm.useI = kc[7]; sm.pickI = kc[8]; sm.dropI = kc[9]; sm.panicI = kc[10]; sm.menuI = kc[11];
        sm.lookUpI = kc[12]; sm.lookDownI = kc[13]; sm.lookLeftI = kc[14]; sm.lookRightI = kc[15];
        // Slides 1 and 2 get save and cancel; cancel discards changes through NonSaveExit, then
        // returns to slide 0.
        for (int i = 1; i < 3; i++)
        {
            B(s[i], "save", "Save", "Tallenna", sm.FullSave);
            B(s[i], "cancel", "Cancel", "Peruuta", sm.NonSaveExit, () => mv.SwapSlide(0));
        }
        // Slide 2 therefore has both cancel and back, and each leads to slide 0.
        B(s[2], "back", "Back", "Takaisin", () => mv.SwapSlide(0));
        B(s[3], "back", "Back", "Takaisin", () => mv.SwapSlide(0));

        SelectButton sb = s[4].gameObject.AddComponent<SelectButton>();
        // Starts disabled; its prompt text is registered with Show, so the key prompt is printed
        // whenever it changes while active.
        sb.enabled = false;
        sb.myGO = s[4].gameObject;
        sb.target = Kit.Txt("prompt", s[4], "");
        g.Show(sb.target);
        sm.selectButton = sb;

        mv.achvContent = Kit.Rect("content", s[3]);
        // The block template has no parent and becomes a prefab. Game.OnText recognizes the
        // description text of each copy through the AchviemenetBlock on its parent and prints the
        // whole block as one line.
        RectTransform bl = Kit.Rect("AchievementBlock", null);
        AchviemenetBlock ab = bl.gameObject.AddComponent<AchviemenetBlock>();
        ab.icon = Kit.Rect("icon", bl).gameObject.AddComponent<Image>();
        ab.aName = Kit.Txt("name", bl, "");
        ab.aDescription = Kit.Txt("description", bl, "");
        mv.achvBlock = Kit.Prefab(bl.gameObject);

        // The popup's background, icon and text all start at alpha 0 and have fade components; its
        // text is shown, so the unlock message is printed.
        RectTransform pop = Kit.Rect("achievement", canvas);
        sys.fadeBC = Fade(pop.gameObject.AddComponent<Image>());
        sys.achvImg = Kit.Rect("achvIcon", pop).gameObject.AddComponent<Image>();
        sys.fadeIcon = Fade(sys.achvImg);
        sys.achvText = Kit.Txt("achvText", pop, "");
        sys.achvText.color = new Color(1, 1, 1, 0);
        sys.fadeTxt = sys.achvText.gameObject.AddComponent<FadeText>();
        sys.fadeTxt.defaultPoint = 0;
        sys.fadeTxt.useCount = 1;
        g.Show(sys.achvText);

        // Must stay after the last T call, because only now does ui hold every menu text.
        lm.UITxts = ui.ToArray();
        lm.ButtonChangeTxt = new[] { "Press a new key for¤{0}", "Paina uutta näppäintä toiminnolle¤{0}" };
        lm.inputNames = new StringArray[InputNames.Length];
        for (int i = 0; i < InputNames.Length; i++) lm.inputNames[i].s = InputNames[i].Split('|');
        lm.notifications = new[] { new StringArray { s = new[] { "Press {0} to use", "Paina {0} käyttääksesi" } },
            new StringArray { s = new[] { "Press {0} to pick up", "Paina {0} poimiaksesi" } } };

        // Defaults: keyboard and mouse bindings, full volumes and English.
        sm.defaultSettings = new settings
        {
            ambientVolume = 1, effectVolume = 1, echoVolume = 1, autoSave = true, saveAchv = true, loadAchv = true, language = lang.en,
            forward = KeyCode.W, backward = KeyCode.S, left = KeyCode.A, right = KeyCode.D, jump = KeyCode.Space, croach = KeyCode.LeftControl,
            shoot = KeyCode.Mouse0, use = KeyCode.E, pick = KeyCode.F, drop = KeyCode.G, panic = KeyCode.F12, menu = KeyCode.Escape,
            lookUp = KeyCode.UpArrow, lookDown = KeyCode.DownArrow, lookLeft = KeyCode.LeftArrow, lookRight = KeyCode.RightArrow,
            mouseEnabled = true, mouseSensitivy = 1
        };

        GameObject cam = new GameObject("MenuCamera");
        MenuCameraMan man = cam.AddComponent<MenuCameraMan>();
        // Camera rig: x, y and z nest in that order with the camera on z, and MenuView receives
        // all three nodes.
        man.x = Kit.Obj("x", cam.transform, Pos[0]).transform;
        man.y = Kit.Obj("y", man.x, Vector3.zero).transform;
        man.z = Kit.Obj("z", man.y, Vector3.zero).transform;
        man.z.gameObject.AddComponent<Camera>();
        man.z.gameObject.AddComponent<SceneCamera>();
        mv.cX = man.x;
        mv.cY = man.y;
        mv.cZ = man.z;

        GameObject ld = new GameObject("Loading");
        // The loading TextMesh is registered with Show, so each change of its text is printed
        // after a frame.
        g.Show(ld.AddComponent<TextMesh>());
        ld.AddComponent<MenuLoader>().txt = new[] { "Loading...", "Ladataan..." };
    }

    /// <summary>
    /// Only "ambient1" plays on awake; the two achievement sources play once and every other source
    /// loops.
    /// </summary>
    static AudioSource Source(Transform parent, string name, AudioClip clip)
    {
        AudioSource a = Kit.Obj(name, parent, Vector3.zero).AddComponent<AudioSource>();
        a.clip = clip;
        a.playOnAwake = name == "ambient1";
        a.loop = name != "achv1" && name != "achv2";
        return a;
    }

    /// <summary>
    /// Each title or label is registered both for language switching and for printing, and starts
    /// in English.
    /// </summary>
    static Text T(Transform parent, string name, string en, string fi)
    {
        Text t = Kit.Txt(name, parent, en);
        ui.Add(new lanq { target = t, txt = new[] { en, fi } });
        g.Show(t);
        return t;
    }

    static void B(Transform parent, string name, string en, string fi, params UnityAction[] calls)
    {
        Click(T(parent, name, en, fi).gameObject, name, calls);
    }

    /// <summary>
    /// Listeners run in the order given, and Game receives onClick.Invoke, so "click name" runs
    /// them all; for cancel, NonSaveExit comes before the slide swap.
    /// </summary>
    static void Click(GameObject go, string name, params UnityAction[] calls)
    {
        Button b = go.AddComponent<Button>();
        foreach (UnityAction c in calls) b.onClick.AddListener(c);
        g.AddButton(go, name, b.onClick.Invoke);
    }

    /// <summary>
    /// The caption gets the name plus "Text", while the slider keeps the plain name used by the set
    /// command, as in "set ambient 0.5".
    /// </summary>
    static Slider Sl(Transform parent, string name, string en, string fi, float max, SettingManager sm)
    {
        T(parent, name + "Text", en, fi);
        Slider s = Kit.Rect(name, parent).gameObject.AddComponent<Slider>();
        s.maxValue = max;
        if (sm != null) s.onValueChanged.AddListener(v => sm.ChangeSetting((int)settingUpdate.volume));
        g.AddWidget(name, s);
        return s;
    }

    static Toggle Tg(Transform parent, string name, string en, string fi, SettingManager sm, int up)
    {
        T(parent, name + "Text", en, fi);
        Toggle t = Kit.Rect(name, parent).gameObject.AddComponent<Toggle>();
        if (up >= 0) t.onValueChanged.AddListener(v => sm.ChangeSetting(up));
        g.AddWidget(name, t);
        return t;
    }

    /// <summary>
    /// The image is made fully transparent before its FadeImage is attached, so it stays invisible
    /// until faded.
    /// </summary>
    static FadeImage Fade(Image img)
    {
        img.color = new Color(1, 1, 1, 0);
        FadeImage f = img.gameObject.AddComponent<FadeImage>();
        f.defaultPoint = 0;
        f.useCount = 1;
        return f;
    }
}
