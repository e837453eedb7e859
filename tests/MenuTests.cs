// The splash and menu jobs played through the host, and the rules they rest on.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Both names are relative, so the File calls below resolve against the current directory,
    /// which Play points at the test's temp folder; a test that moves the working folder must read
    /// through Dir instead.
    /// </summary>
    const string AchvPath = "ananaseikuulupizzaan.snowman", SetPath = "rullakebab.snowman";

    /// <summary>
    /// The tests treat build index 1 as the menu scene and 2 as the sauna; leaving the menu by exit
    /// lands on 0.
    /// </summary>
    static int Scene { get { return SceneManager.GetActiveScene().buildIndex; } }
    static string Txt(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
    static string Label(SettingKeyCoder k) { return k.myTxt.text; }
    static AchievementManager Am { get { return AchievementManager.instance; } }
    /// <summary>
    /// Every live T must carry an AudioSource at exactly volume v; NotEmpty is needed because
    /// Assert.All passes on an empty array, so a scene without any T would otherwise pass
    /// unchecked.
    /// </summary>
    static void Vol<T>(float v) where T : Component
    {
        T[] a = Object.FindObjectsOfType<T>();
        Assert.NotEmpty(a);
        Assert.All(a, x => Assert.Equal(v, x.GetComponent<AudioSource>().volume));
    }

    /// <summary>
    /// Output keeps growing across Restart, so the count covers every line written since the test
    /// began, and only exact whole lines match.
    /// </summary>
    int Count(string line) { return Output.Split('\n').Count(l => l == line); }

    /// <summary>
    /// Status may have been run before, so the last achievements line is the current one; Last
    /// throws if status printed none.
    /// </summary>
    string Got()
    {
        Do("status");
        return Output.Split('\n').Last(l => l.StartsWith("achievements "));
    }

    /// <summary>
    /// Writes length flags with only the given indices true, e.g. WriteAchv(3, 1, 2) stores false,
    /// true, true; an index of length or more throws.
    /// </summary>
    static void WriteAchv(int length, params int[] got)
    {
        var f = new AchvFile { isGot = new List<bool>(new bool[length]) };
        foreach (int i in got) f.isGot[i] = true;
        File.WriteAllText(AchvPath, JsonUtility.ToJson(f));
    }

    static List<bool> ReadAchv() { return JsonUtility.FromJson<AchvFile>(File.ReadAllText(AchvPath)).isGot; }

    void SaveLanguage(int l) { Do("click settings", "wait 30", "set language " + l, "click save"); }

    /// <summary>
    /// Escape on the splash opens the menu rather than quitting, and the link is printed exactly
    /// once.
    /// </summary>
    [Fact]
    public void SplashLinkPrintsAndEscapeOpensMenu()
    {
        Do("click link", "tap Escape");
        Assert.Equal(1, Count("link http://studio.example"));
        Assert.Equal(1, Scene);
        Assert.False(Application.HasQuit);
    }

    [Fact]
    public void SlidesMoveCameraRigAndMenuKeys()
    {
        ToMenu();
        MenuView mv = MenuView.instance;
        // Twelve ticks into the move, the slides and the camera rig are still between places: the
        // camera's x of 0.24 is only part of the way to the 0.5 it ends on.
        Do("click settings", "wait 12");
        Assert.Contains("sound menUButton\nsound menuSlide", Output);
        Assert.Equal(998.4, mv.menuSlides[1].myRect.offsetMax.x, 1);
        Assert.Equal(-921.6, mv.menuSlides[0].myRect.offsetMin.x, 1);
        Assert.Equal(0.24, mv.cX.localPosition.x, 2);
        // After 32 ticks in all, the move is over: the new slide rests at zero offset and the old
        // one is switched off.
        Do("wait 20");
        Assert.Equal(Vector2.zero, mv.menuSlides[1].myRect.offsetMin);
        Assert.False(mv.menuSlides[0].myRect.gameObject.activeSelf);
        Assert.Equal(new Vector3(0.5f, 1.5f, 0), mv.cX.localPosition);
        Assert.Equal(60, mv.cY.localEulerAngles.y, 2);
        // L locks the cursor; leaving full screen then confines it instead of keeping the lock.
        Do("tap L");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Do("click fullscreen");
        Assert.False(Screen.fullScreen);
        Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
        // Escape from settings goes back to the main slide, and F12 quits from there.
        Do("tap Escape");
        Assert.Equal(slide.main, mv.curSlide);
        Do("tap F12");
        Assert.True(Application.HasQuit);
    }

    [Fact]
    public void VolumeAndLanguageApplyAndSaveRestores()
    {
        ToSauna();
        // Each slide change is followed by 30 ticks, so the move ends before the next click or
        // setting.
        Do("tap Escape", "click controls", "wait 30", "click settings", "wait 30");
        Do("set ambient 0.3", "set effect 0.4", "set echo 0.2", "set language 1");
        AudioManager au = AudioManager.instance;
        // Read against the sets above: ambient 0.3 reaches both ambient sources, effect 0.4
        // reaches effect and achv1, and echo 0.2 reaches echo.
        Assert.Equal(new[] { 0.3f, 0.4f, 0.4f, 0.2f, 0.3f }, new[] { au.ambient2.volume, au.effect.volume, au.achv1.volume, au.echo.volume, au.ambient1.volume });
        Vol<AmbientObject>(0.3f);
        Vol<ContinuousAudio>(0.4f);
        Vol<MusicObject>(0.2f);
        Assert.Equal("Asetukset", Txt("settingsTitle"));
        Assert.Equal("Eteen: W", Label(SettingManager.instance.forwardI));
        // The working folder may change; the settings stay in persistentDataPath.
        Directory.SetCurrentDirectory(Directory.CreateDirectory(Path.Combine(Dir, "other")).FullName);
        // Restart keeps Dir as persistentDataPath, so the saved Finnish titles and the 0.4 effect
        // volume come back in the new game although the working folder moved.
        Do("click save");
        Restart();
        ToMenu();
        Assert.Equal("Päävalikko", Txt("mainTitle"));
        Assert.Equal(0.4f, AudioManager.instance.effect.volume);
        // resetset brings back English and full effect volume and also writes the file, whose
        // language the last line reads through Dir because the working folder is no longer the
        // temp folder.
        Do("click settings", "wait 30", "set resetset 1");
        Assert.Equal("Settings", Txt("settingsTitle"));
        Assert.Equal(1f, AudioManager.instance.effect.volume);
        Assert.Equal(lang.en, JsonUtility.FromJson<settings>(File.ReadAllText(Path.Combine(Dir, SetPath))).language);
    }

    [Fact]
    public void ReboundKeyShowsAndMovesPlayerAfterSave()
    {
        ToMenu();
        // Clicking a key label opens the buttonSelect slide with a prompt; the next key pressed
        // becomes the binding, and the controls slide returns.
        Do("click controls", "wait 30", "click forward", "wait 30");
        Assert.Equal(slide.buttonSelect, MenuView.instance.curSlide);
        Assert.Contains("text prompt: Press a new key for / Forward", Output);
        Do("tap I", "wait 30");
        Assert.Equal("Forward: I", Label(SettingManager.instance.forwardI));
        Assert.Equal(slide.controls, MenuView.instance.curSlide);
        Do("click save", "click newgame", "wait 2");
        Transform p = ClientManager.instance.myManager.transform;
        Vector3 at = p.position;
        Do("press W", "wait 5", "release W", "wait 1");
        Assert.Equal(at, p.position);
        Do("press I", "wait 5", "release I", "wait 1");
        Assert.NotEqual(at, p.position);
    }

    [Fact]
    public void UnlockShowsPopupInLanguageAndSaves()
    {
        ToMenu();
        SaveLanguage(1);
        Am.AddIntToAchievement(achv.lammitin1, 0, 1);
        // Twenty-five ticks after the unlock, the popup is mid-fade, with text, icon and backdrop
        // at half alpha, and the unlock is already in the file at index 1.
        Do("wait 25");
        AchievementSystem s = AchievementSystem.instance;
        Assert.Contains("achievement Lämmittäjä", Output);
        Assert.Equal("Saavutus avattu!\nLämmittäjä", s.achvText.text);
        Assert.Equal("lammitin1", s.achvImg.sprite.name);
        Assert.Contains("sound achv1\nsound achv2", Output);
        foreach (Graphic g in new Graphic[] { s.achvText, s.achvImg, s.fadeBC.GetComponent<Image>() }) Assert.Equal(0.5, g.color.a, 1);
        Assert.True(ReadAchv()[1]);
    }

    [Fact]
    public void SavedFileMergesOnSaveAndPureLoadsOnNewGame()
    {
        // The file holds 24 flags with only index 2 set, which status names Fire keeper.
        WriteAchv(24, 2);
        ToMenu();
        // With saveachv off, the new unlock shows in status but never reaches the file; a new game
        // then reloads just what the file holds.
        Do("click settings", "wait 30", "set saveachv 0", "click save");
        Assert.Equal("achievements Fire keeper", Got());
        Am.AddIntToAchievement(achv.lammitin1, 0, 1);
        Assert.Equal("achievements Stoker, Fire keeper", Got());
        Assert.False(ReadAchv()[1]);
        Do("click newgame");
        Assert.Equal("achievements Fire keeper", Got());
    }

    [Fact]
    public void ListShowsBlocksWithColourAndGreyIcons()
    {
        ToMenu();
        SaveLanguage(1);
        Am.AddIntToAchievement(achv.lammitin1, 0, 1);
        Do("click achievements", "wait 30");
        // Unlocked entries use their colour icon, and locked ones use the icon name with _grey
        // appended.
        Assert.Contains("text AchievementBlock(Clone): Lämmittäjä - Laita halko pesään (lammitin1)", Output);
        Assert.Contains("text AchievementBlock(Clone): Pommi - Hyppää järveen kyykyssä kolmesta metristä (pommi_grey)", Output);
        AchviemenetBlock[] b = Object.FindObjectsOfType<AchviemenetBlock>();
        // Reopening the list must leave the count at 23 rather than adding a second set of blocks.
        Assert.Equal(23, b.Length);
        Assert.All(b, x => Assert.Equal(MenuView.instance.achvContent, x.transform.parent));
        Do("click back", "wait 30", "click achievements", "wait 30");
        Assert.Equal(23, Object.FindObjectsOfType<AchviemenetBlock>().Length);
    }

    [Fact]
    public void NewGameKeepsManagersAndExitGoesBackToMenuAndSplash()
    {
        ToMenu();
        AudioManager au = AudioManager.instance;
        Do("click newgame");
        // Loading scene 2 shows the loading text first, locks and hides the cursor, keeps the menu
        // managers alive and stops every one-shot AudioObject.
        Assert.Equal(2, Scene);
        Assert.Contains("text Loading: Loading...\nscene 2", Output);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
        Assert.True(au != null && MenuView.instance != null && SettingManager.instance != null);
        Assert.All(Object.FindObjectsOfType<AudioObject>(), a => Assert.False(a.GetComponent<AudioSource>().isPlaying));
        // In the sauna, Escape toggles between the main slide and the empty one.
        Do("tap Escape");
        Assert.Equal(slide.main, MenuView.instance.curSlide);
        Do("wait 30", "tap Escape", "wait 30");
        Assert.Equal(slide.empty, MenuView.instance.curSlide);
        // Exit from the sauna's settings goes back to the menu scene, where the menu ambience
        // plays until the next new game stops it.
        Do("tap Escape", "click settings", "wait 30", "click exit", "wait 30");
        Assert.Equal(1, Scene);
        Assert.Equal(slide.main, MenuView.instance.curSlide);
        Assert.True(au.ambient1.isPlaying);
        Do("click newgame");
        Assert.False(au.ambient1.isPlaying);
        // From the menu, exit twice leads to scene 0 with an empty slide, and continue there
        // quits.
        Do("tap Escape", "click settings", "wait 30", "click exit", "wait 30", "click exit", "wait 30");
        Assert.Equal(0, Scene);
        Assert.Equal(slide.empty, MenuView.instance.curSlide);
        Do("click continue");
        Assert.True(Application.HasQuit);
    }

    /// <summary>
    /// A compared value counts only when it meets the requirement; a lower one is not kept for
    /// later adds, and each unlock fires once however often it is met again.
    /// </summary>
    [Fact]
    public void AchievementStoresComparedValueOnlyAtRequirementAndFiresOnce()
    {
        ToMenu();
        Am.CompareIntAchievemet(achv.loylyt, 0, 7);
        Am.AddIntToAchievement(achv.loylyt, 0, 3);
        // Comparing 80 unlocks Whisk time, so had the 79.5 been kept, the added 1 would reach
        // 80.5, and status would not read none.
        Am.CompareFloatAchievemet(achv.vihdo, 0, 79.5f);
        Am.AddFloatToAchievement(achv.vihdo, 0, 1);
        Assert.Equal("achievements none", Got());
        Am.CompareIntAchievemet(achv.loylyt, 0, 12);
        Am.CompareFloatAchievemet(achv.vihdo, 0, 80);
        // Comparing 20 after 12, and adding 5 after 80, fire nothing new: each name appears once.
        Am.CompareIntAchievemet(achv.loylyt, 0, 20);
        Am.AddFloatToAchievement(achv.vihdo, 0, 5);
        Assert.Equal(1, Count("achievement Steam thrower"));
        Assert.Equal(1, Count("achievement Whisk time"));
    }

    /// <summary>
    /// Both a truncated JSON object and a literal null must give the defaults: English, W forward,
    /// Mouse0 swing, autosave on and full effect volume.
    /// </summary>
    [Theory]
    [InlineData("{\"language\": 1,")]
    [InlineData("null")]
    public void BrokenSettingsFileFallsBackToDefaults(string content)
    {
        File.WriteAllText(SetPath, content);
        ToMenu();
        Do("click controls", "wait 30");
        Assert.Equal("Controls", Txt("controlsTitle"));
        Assert.Equal("Forward: W", Label(SettingManager.instance.forwardI));
        Assert.Equal("Swing: Mouse0", Label(SettingManager.instance.shootI));
        Do("click settings", "wait 30");
        Assert.True(SettingManager.instance.autoSaveI.isOn);
        Assert.Equal(1f, SettingManager.instance.effectVolumeI.value);
    }

    [Theory]
    [InlineData(3)]
    [InlineData(30)]
    public void AchievementFileMergesUnloadsAndResets(int length)
    {
        // The file sets index 1 (Stoker) and the last index: length 3 gives flags 1 and 2, and
        // length 30 gives 1 and 29.
        WriteAchv(length, 1, length - 1);
        ToMenu();
        Do("click settings", "wait 30", "click save");
        Assert.StartsWith("achievements Stoker", Got());
        List<bool> f = ReadAchv();
        // Saving merges with the loaded file: a 3-long file grows to 24 entries, while a 30-long
        // one keeps all 30 and its last flag.
        Assert.Equal(System.Math.Max(length, 24), f.Count);
        Assert.True(f[1] && f[length - 1]);
        // With loadachv off, a new game starts with none unlocked, yet the file keeps its flags
        // until resetachv writes 24 false ones, also cutting a 30-long file back to 24.
        Do("set loadachv 0", "click save", "click newgame");
        Assert.Equal("achievements none", Got());
        Assert.True(ReadAchv()[1]);
        Do("tap Escape", "click settings", "wait 30", "set resetachv 1", "click save");
        Assert.Equal(new bool[24], ReadAchv());
    }

    /// <summary>
    /// Mouse buttons, modifier keys and joystick buttons are all accepted as bindings, and the
    /// label shows the KeyCode name, e.g. Jump: LeftShift.
    /// </summary>
    [Theory]
    [InlineData(KeyCode.Mouse1)]
    [InlineData(KeyCode.LeftShift)]
    [InlineData(KeyCode.RightShift)]
    [InlineData(KeyCode.LeftAlt)]
    [InlineData(KeyCode.RightAlt)]
    [InlineData(KeyCode.AltGr)]
    [InlineData(KeyCode.LeftControl)]
    [InlineData(KeyCode.RightControl)]
    [InlineData(KeyCode.JoystickButton3)]
    [InlineData(KeyCode.Joystick2Button5)]
    public void KeySelectTakesMouseModifierAndJoystick(KeyCode key)
    {
        ToMenu();
        Do("click controls", "wait 30", "click jump", "wait 30", "tap " + key, "wait 30");
        Assert.Equal("Jump: " + key, Label(SettingManager.instance.jumpI));
        Assert.Equal(slide.controls, MenuView.instance.curSlide);
    }
}
