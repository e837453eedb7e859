// The sauna jobs played through the host in scene 2, and the rules they rest on.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class SaunaTests : Play
{
    static PlayerManager P { get { return ClientManager.instance.myManager; } }
    static HeatManager Hm { get { return Object.FindObjectOfType<HeatManager>(); } }
    static FirePlaceBehaviour Fp { get { return Object.FindObjectOfType<FirePlaceBehaviour>(); } }
    static PoolOfThings Pool { get { return GameObject.Find("PoolOfThings").GetComponent<PoolOfThings>(); } }
    static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
    static GameObject Go(string name) { return GameObject.Find(name); }
    /// <summary>
    /// Red channel of the object's material colour, which the tests use to measure heat glow.
    /// </summary>
    static float Red(string name) { return Get<MeshRenderer>(name).material.color.r; }
    /// <summary>
    /// First int counter in an achievement's data, i.e. how far its progress has got.
    /// </summary>
    static int Progress(achv a) { return AchievementManager.instance.GetAchievementData(a).intCounter[0]; }
    /// <summary>
    /// Where the tests expect the pool to park the objects it has taken back; any other position
    /// marks a thing as in use.
    /// </summary>
    static readonly Vector3 Pooled = new Vector3(7008, 7008, 7008);

    // From the splash to the sauna, as a player starts every job.
    void Sauna() { Do("click continue", "wait 5", "click newgame", "wait 20"); }
    /// <summary>
    /// Thirty ticks after each tap let the swing end, since picking and dropping wait for it.
    /// </summary>
    void Swings(int n) { for (int i = 0; i < n; i++) Do("tap Mouse0", "wait 30"); }
    /// <summary>
    /// Output after a length taken earlier; Output only grows, so this is what the steps since then
    /// printed.
    /// </summary>
    string Since(int mark) { return Output.Substring(mark); }
    /// <summary>
    /// The trailing newline makes the name match only a whole achievement line, not a longer name
    /// that begins with it.
    /// </summary>
    bool Got(string name) { return Output.Contains("achievement " + name + "\n"); }

    // A water ball from the scene's pool dropped onto the stove.
    void Splash()
    {
        // With no velocity, the ball only falls onto the stove, and the 20 ticks let it land.
        var w = (WaterBehaviour)Pool.GetThing(AssortedThings.waterBall001).MainScript;
        w.Set(Go("Kiuas").transform.position, Vector3.zero);
        Do("wait 20");
    }

    static BearManager Bear(Vector3 at)
    {
        // Spawns a clone of the spawner's bear prefab at the given point, unrotated.
        return ((GameObject)Object.Instantiate(KarhuSpawner.instance.karhu, at, Quaternion.identity)).GetComponent<BearManager>();
    }

    [Fact]
    public void WalkTurnJumpOnceAndFreezeUnderMenu()
    {
        Sauna();
        Transform foot = Go("Foot1").transform;
        Vector3 foot0 = foot.localPosition;
        // Fifty ticks of W walk 3 units along z with no drift in x, and the foot moves with the
        // walk.
        Do("press W", "wait 50", "release W");
        Assert.Equal(3, P.transform.position.z, 1);
        Assert.Equal(0, P.transform.position.x, 2);
        Assert.NotEqual(foot0, foot.localPosition);
        // The arrow turn and the mouse's x of 30 together give a yaw of 55; the mouse's y of 10
        // leaves the ray's pitch at 350, i.e. −10.
        Do("press RightArrow", "wait 25", "release RightArrow", "mouse 30 10");
        Assert.Equal(55, P.transform.eulerAngles.y, 1);
        Assert.Equal(350, P.rayer.transform.localEulerAngles.x, 1);
        // A jump lifts the player above 1.5; a second Space while still in the air adds under 0.5,
        // so only one jump counts.
        Do("tap Space", "wait 50");
        float y1 = P.transform.position.y;
        Assert.True(y1 > 1.5f, "jumped " + y1);
        Do("tap Space", "wait 50");
        Assert.True(P.transform.position.y - y1 < 0.5f, "second jump refused");
        Do("tap LeftControl");
        Assert.True(P.control.IsCroaching);
        Vector3 at = P.transform.position;
        // Under the menu, held movement and turn keys change neither x, z nor yaw.
        Do("tap Escape", "wait 30", "press W", "press RightArrow", "wait 30", "release W", "release RightArrow");
        Assert.Equal(slide.main, MenuView.instance.curSlide);
        Assert.Equal(at.x, P.transform.position.x);
        Assert.Equal(at.z, P.transform.position.z);
        Assert.Equal(55, P.transform.eulerAngles.y, 1);
    }

    /// <summary>
    /// Aiming at a pickable thing shows the pick hint with the bound F, and a usable one shows the
    /// use hint with E; after looking away for 60 ticks, the pick hint has faded to zero alpha.
    /// </summary>
    [Fact]
    public void AimHintsShowBoundKeyAndFade()
    {
        Sauna();
        Do("goto Axe", "wait 1");
        Assert.Contains("text PickText: Press F to pick up\n", Output);
        Assert.DoesNotContain("text UseText", Output);
        FadeText pick = ClientManager.instance.PickFader;
        Assert.True(pick.IsOn);
        Do("goto Door", "wait 1");
        Assert.Contains("text UseText: Press E to use\n", Output);
        Do("mouse 180 0", "wait 60");
        Assert.False(pick.IsOn);
        Assert.Equal(0, Get<Text>("PickText").color.a, 3);
    }

    [Fact]
    public void PickSwingDropRefusedWhileSwingingThenDrops()
    {
        Sauna();
        GameObject axe = Go("Axe");
        Item it = axe.GetComponent<Item>();
        Do("goto Axe", "tap F");
        // Once held, the axe hangs from HandPoint with its solid collider off and its hit collider
        // on.
        Assert.Equal(items.kirves, P.GetComponent<HandHandler>().CurItem);
        Assert.Same(Go("HandPoint").transform, axe.transform.parent);
        Assert.False(it.solidCol.enabled);
        Assert.True(it.hitCol.enabled);
        int m = Output.Length;
        // G right after the swing starts is refused, yet E on the door still works; 30 ticks later
        // the drop goes through, and the colliders and physics switch back.
        Do("tap Mouse0", "tap G");
        Assert.Contains("sound swing", Since(m));
        Assert.Same(Go("HandPoint").transform, axe.transform.parent);
        Do("goto Door", "tap E");
        Assert.Equal(1, Get<DoorBehaviour>("Door").Dir);
        Do("wait 30", "tap G");
        Assert.Equal(items.none, P.GetComponent<HandHandler>().CurItem);
        Assert.Null(axe.transform.parent);
        Assert.True(it.solidCol.enabled && it.rayCol.enabled && !it.hitCol.enabled);
        Assert.False(axe.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void ChopLogLeavesTreeAndTreetop()
    {
        Sauna();
        // Seven swings use up the log without leaving any piece whose type lies from halkoPuolikas
        // to halkoNeljannes out of the pool, and pilkkoja counts 4.
        Do("goto Axe", "tap F", "goto Log");
        Swings(7);
        Assert.Null(Go("Log"));
        Assert.DoesNotContain(Object.FindObjectsOfType<Item>(), i => i.myType >= items.halkoPuolikas && i.myType <= items.halkoNeljannes && i.transform.position != Pooled);
        Assert.Equal(4, Progress(achv.pilkkoja));
        Do("goto Leaves", "tap Mouse0", "wait 30");
        Assert.True(Got("Branch"));
        Assert.Null(Go("Leaves"));
        // Two swings fell the tree, which turns physical and tilts to 300 on x, and two more break
        // it into 10 logs.
        GameObject tree = Go("Tree");
        Do("goto Tree");
        Swings(2);
        Assert.True(Got("Lumberjack"));
        Assert.False(tree.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(300, tree.transform.eulerAngles.x, 1);
        Swings(2);
        Assert.Null(Go("Tree"));
        Assert.Contains("sound puuInPieces", Output);
        Assert.Equal(10, Object.FindObjectsOfType<TreeLogSpawn>().Count(l => l.transform.position != Pooled));
        Assert.False(Got("Treetop"));
        // Treetop needs a fresh game: after Restart, walking at Latva earns it.
        Restart();
        Sauna();
        Do("goto Latva", "press W", "wait 20", "release W");
        Assert.True(Got("Treetop"));
    }

    [Fact]
    public void LogsHeatFireplaceAndRoomOpenDoorCools()
    {
        Sauna();
        // The fire glow starts at red 0.3; the logs then go in three ways (E while holding one, G
        // dropped at the fireplace, a swing then E), and all three leave the hand empty and earn
        // Stoker.
        Assert.Equal(0.3f, Red("PesaHeat2"), 3);
        Do("goto Log", "tap F", "goto Fireplace", "tap E");
        Assert.Equal(Vector3.one, Go("Dust3").transform.localScale);
        Do("goto Log2", "tap F", "goto Fireplace", "tap G", "goto Log3", "tap F", "goto Fireplace", "tap Mouse0", "tap E");
        Assert.Equal(items.none, P.GetComponent<HandHandler>().CurItem);
        Assert.True(Go("Log") == null && Go("Log2") == null && Go("Log3") == null);
        Assert.True(Got("Stoker"));
        Do("wait 100");
        Assert.True(Get<Light>("PesaLight").intensity > 0);
        Assert.Equal(Vector3.one, Go("Dust1").transform.localScale);
        Do("wait 200");
        Assert.True(Got("Fire keeper") && Got("Strawberry red"));
        Assert.True(Red("Stone1") > 0.9f && Red("StoveMetal") > 0.5f && Red("PesaHeat") > 0.9f);
        Do("wait 400");
        Assert.True(Got("No more shivers"));
        float heat = Hm.CurHeat;
        // The gauge angle is heat / 2 − 35, wrapped into 0–360: a heat of 30 gives 15 − 35 = −20,
        // shown as 340.
        Assert.Equal(heat / 2 - 35 + 360, Go("Viisari").transform.localEulerAngles.x, 1);
        // Left alone, the room keeps warming, and once the door is opened it loses more than 1 in
        // 100 ticks.
        Do("wait 100");
        Assert.True(Hm.CurHeat > heat + 1);
        Do("wait 550");
        heat = Hm.CurHeat;
        Do("goto Door", "tap E", "wait 100");
        Assert.True(Hm.CurHeat < heat - 1, Hm.CurHeat + " after " + heat);
    }

    [Fact]
    public void BucketLadleThrowsLoylyOnStove()
    {
        Sauna();
        // A fire is burning first, so the stove is hot when the water lands.
        Do("goto Log", "tap F", "goto Fireplace", "tap E", "wait 100");
        Do("goto Kiulu", "tap F", "goto Lake", "tap E", "tap G");
        // Dipping the bucket in the lake fills it to 10, and the ladle then takes 1 of that.
        Assert.Equal(10, Get<KiuluBehaviour>("Kiulu").fillAmount);
        Do("goto Kuuppa", "tap F", "goto Kiulu", "wait 20");
        Assert.Equal(9, Get<KiuluBehaviour>("Kiulu").fillAmount);
        Assert.True(Go("Kuuppa").transform.Find("Water").gameObject.activeSelf);
        Do("goto Kiuas", "wait 1");
        float fire = Fp.CurHeat;
        int m = Output.Length;
        // Throwing at the stove plays the throw and steam sounds, counts one for loylyt, takes
        // heat from the fireplace and empties the ladle.
        Do("tap Mouse0", "wait 30");
        Assert.Contains("sound heitaWater", Since(m));
        Assert.Contains("sound loyly\n", Since(m));
        Assert.Equal(1, Progress(achv.loylyt));
        Assert.True(Fp.CurHeat < fire, "the stove cooled the fireplace");
        Assert.False(Go("Kuuppa").transform.Find("Water").gameObject.activeSelf);
    }

    [Fact]
    public void AxeHurtsAndKillsBothBathers()
    {
        Sauna();
        Do("goto Axe", "tap F");
        int m = Output.Length;
        // Each limb hit plays one hurt sound, and the arm comes off its parent; only the head hit
        // kills and earns Murderer.
        foreach (string n in new[] { "SaunamanArmL", "SaunamanLegR" }) Do("goto " + n, "tap Mouse0", "wait 30");
        Assert.Equal(2, Since(m).Split('\n').Count(l => l == "sound saunaJampHurt"));
        Assert.Null(Go("SaunamanArmL").transform.parent);
        Assert.False(Got("Murderer"));
        Do("goto SaunamanHead", "tap Mouse0", "wait 30");
        Assert.True(Got("Murderer"));
        Assert.Contains("sound saunaJampDies", Output);
        // The second bather takes a leg hit first, seen in LegDamaged, and the head hit then earns
        // Serial killer.
        Do("goto BilejabsLegL", "tap Mouse0", "wait 30");
        Assert.True(Get<bilejabs>("Bilejabs").LegDamaged);
        Assert.False(Got("Serial killer"));
        Do("goto BilejabsHead", "tap Mouse0", "wait 30");
        Assert.True(Got("Serial killer"));
        Assert.Contains("sound bileDies", Output);
    }

    [Fact]
    public void RifleShootsLoadsAndClicksWhenUnloaded()
    {
        Sauna();
        // Stepping back with S puts the leaves in the line of fire ahead of the tree, so one shot
        // hits both and earns Marksman and Branch.
        Do("goto Rifle", "tap F", "goto Leaves", "press S", "wait 10", "release S");
        int m = Output.Length;
        Do("tap Mouse0");
        Assert.True(Got("Marksman") && Got("Branch"), "shot through the leaves");
        Assert.Contains("sound lehdetHuitasu\nsound puuHitAxe\n", Since(m));
        Assert.True(Get<LineRenderer>("Trail").enabled);
        // The trail shows until the reload, which sounds within 60 ticks and hides it.
        Do("wait 60");
        Assert.Contains("sound aseLoad", Since(m));
        Assert.False(Get<LineRenderer>("Trail").enabled);
        m = Output.Length;
        // A second shot 10 ticks after one does not fire but clicks, so the reload takes longer
        // than that.
        Do("tap Mouse0", "wait 10", "tap Mouse0");
        Assert.Equal(1, Since(m).Split('\n').Count(l => l == "sound aseShoot"));
        Assert.Contains("sound aseClick\n", Since(m));
    }

    [Fact]
    public void ShotWindowBreaksVanishesAndLetsHeatOut()
    {
        Sauna();
        // The broken window plays its sound and shows its pieces, and within 200 ticks the frame
        // is gone and the room is below 19.
        Do("goto Rifle", "tap F", "goto Window", "tap Mouse0");
        Assert.True(Got("Tough guy"));
        Assert.Contains("sound lasiBreak", Output);
        Assert.True(Go("GlassPiece0").activeSelf);
        Do("wait 200");
        Assert.Null(Go("WindowFrame"));
        Assert.True(Hm.CurHeat < 19, "room " + Hm.CurHeat);
    }

    [Fact]
    public void BearSinksThenShotBearChasesDiesAndGoes()
    {
        Sauna();
        // Within 100 ticks a bear exists and moves; left alone, it sinks and is removed within 180
        // more with its death sound, which earns nothing.
        Do("wait 100");
        BearManager first = Object.FindObjectOfType<BearManager>();
        Assert.NotNull(first);
        Vector3 spawn = first.transform.position;
        Do("wait 20");
        Assert.NotEqual(spawn, first.transform.position);
        Do("wait 180");
        Assert.True(first == null, "sunk and removed");
        Assert.Contains("sound karhuDie", Output);
        Assert.False(Got("Bear hunter"));
        // Shooting the bear makes it chase, with its yell and the epic music, and within 200 ticks
        // it lowers the player's hp.
        Do("goto Rifle", "tap F", "goto Karhu(Clone)");
        BearManager bear = Go("Karhu(Clone)").GetComponent<BearManager>();
        Do("tap Mouse0", "wait 60");
        Assert.True(bear.IsChasing);
        Assert.Contains("sound karhuYell", Output);
        Assert.Contains("sound karhuEPIC", Output);
        Do("wait 200");
        Assert.True(P.hp < 100, "the paw reached the player");
        // A second shot kills it for Bear hunter; within 30 ticks its head tilts to between 10 and
        // 29 degrees, and 90 ticks later the bear is gone and no music plays.
        Do("goto Karhu(Clone)", "tap Mouse0");
        Assert.True(Got("Bear hunter"));
        Assert.True(bear.IsDead);
        Do("wait 30");
        Assert.InRange(bear.transform.Find("BearHead").localEulerAngles.x, 10, 29);
        Do("wait 90");
        Assert.True(bear == null, "removed after the death steps");
        Assert.Equal(ae.none, AudioManager.instance.GetCurMusic());
    }

    [Fact]
    public void EatDrinkAndThrowSandal()
    {
        Sauna();
        // The sausage raises hp to 110 and is used up; the mushroom and the bottle each add 10 to
        // their own counter.
        Do("goto Makkara", "tap F", "tap Mouse0", "wait 40");
        Assert.Equal(110, P.hp);
        Assert.Null(Go("Makkara"));
        Do("goto Sieni", "tap F", "tap Mouse0", "wait 40", "goto Pullo", "tap F", "tap Mouse0", "wait 40");
        Assert.True(Got("Mushroom") && Got("Cheers"));
        Assert.Equal(10, P.sieniness);
        Assert.Equal(10, P.drunkness);
        Assert.True(Go("Sieni") == null && Go("Pullo") == null);
        // The sandal is thrown, not eaten: the hand empties, and the sandal lies over 1.5 ahead
        // along the player's forward and still moves forward; the dot products use x and z only,
        // so height does not count.
        Do("goto Sandaali", "tap F", "tap Mouse0", "wait 40");
        GameObject s = Go("Sandaali");
        Assert.Equal(items.none, P.GetComponent<HandHandler>().CurItem);
        Vector3 f = P.transform.forward, ahead = s.transform.position - P.transform.position, v = s.GetComponent<Rigidbody>().velocity;
        Assert.True(ahead.x * f.x + ahead.z * f.z > 1.5f, "thrown " + ahead);
        Assert.True(v.x * f.x + v.z * f.z > 0);
    }

    [Fact]
    public void CrouchedLeapFromCliffIsCannonball()
    {
        Sauna();
        // Walking off the cliff upright ends in the lake past z 21 without Cannonball; going back
        // by the door and leaping crouched earns it.
        Do("goto Kallio", "press W", "wait 150", "release W");
        Assert.True(P.transform.position.z > 21, "walked into the lake");
        Assert.False(Got("Cannonball"));
        Do("goto Door", "goto Kallio", "tap LeftControl", "press W", "wait 150", "release W");
        Assert.True(Got("Cannonball"));
    }

    [Fact]
    public void BoomBoxSongOneShotsReturnAndVolumesFollow()
    {
        Sauna();
        Do("goto BoomBox", "tap E");
        Assert.Contains("sound tango", Output);
        Assert.Equal("tango", Get<AudioSource>("BoomBox").clip.name);
        int m = Output.Length;
        // Ambient 0.3 reaches Birds and echo 0.4 reaches Radio; more button and slide sounds were
        // played than AudioObjects exist, so the one-shots do not each keep an object, and every
        // idle one has its source disabled.
        Do("tap Escape", "wait 30", "click settings", "wait 30", "set ambient 0.3", "set echo 0.4", "wait 30");
        Assert.Equal(0.3f, Get<AudioSource>("Birds").volume);
        Assert.Equal(0.4f, Get<AudioSource>("Radio").volume);
        AudioObject[] shots = Object.FindObjectsOfType<AudioObject>();
        Assert.True(shots.Length < Since(m).Split('\n').Count(l => l == "sound menUButton" || l == "sound menuSlide"));
        Assert.All(shots, a => Assert.False(a.GetComponent<AudioSource>().enabled));
    }

    [Fact]
    public void PoolHandsOutAndTakesBackEffectsLogsAndWater()
    {
        Sauna();
        // After one tick the effect plays in red, and the log is out of the pool and physical.
        var fx = (EffectThing)Pool.GetThing(PEffect.cubeHit003).MainScript;
        fx.Set(new Vector3(1, 2, 3), Color.red);
        var log = (TreeLogSpawn)Pool.GetThing(AssortedThings.logSpawn).MainScript;
        log.Set(new Vector3(-30, 1, -15));
        Do("wait 1");
        Assert.True(fx.MyEff.isPlaying);
        Assert.Equal(Color.red, fx.MyEff.startColor);
        Assert.False(log.GetComponent<Rigidbody>().isKinematic);
        Assert.NotEqual(Pooled, log.transform.position);
        // The effect returns to the pool by itself within 30 ticks; the log returns only through
        // Deset, which parks it and makes it kinematic at once.
        Do("wait 30");
        Assert.Equal(Pooled, fx.transform.position);
        Assert.False(fx.MyEff.isPlaying);
        log.Deset();
        Assert.Equal(Pooled, log.transform.position);
        Assert.True(log.GetComponent<Rigidbody>().isKinematic);
        // The water ball splashes on the ground and within 22 ticks is back in the pool with its
        // collider off.
        var w = (WaterBehaviour)Pool.GetThing(AssortedThings.waterBall001).MainScript;
        w.Set(new Vector3(-30, 0, -15), Vector3.zero);
        Do("wait 2");
        Assert.True(w.splash.isPlaying);
        Do("wait 20");
        Assert.Equal(Pooled, w.transform.position);
        Assert.False(w.GetComponent<Collider>().enabled);
    }

    /// <summary>
    /// Save returns the stored score and writes each id to its own lihic&lt;id&gt;.snowman file;
    /// without an id it uses 0.
    /// </summary>
    [Fact]
    public void ScoreBoardSavesEachIdInItsFile()
    {
        Sauna();
        ScoreSaver s = Get<ScoreSaver>("ScoreBoard");
        Assert.Equal(42, s.Save(42, 7));
        Assert.Equal(9, s.Save(9, 8));
        Assert.Equal(3, s.Save(3));
        Assert.Equal(42, Stored(7));
        Assert.Equal(9, Stored(8));
        Assert.Equal(3, Stored(0));
    }

    /// <summary>
    /// Each score file must hold exactly one int, read here as 4 bytes in the machine's byte order.
    /// </summary>
    int Stored(int id)
    {
        byte[] b = File.ReadAllBytes(Path.Combine(Dir, "lihic" + id + ".snowman"));
        Assert.Equal(4, b.Length);
        return System.BitConverter.ToInt32(b, 0);
    }

    [Fact]
    public void AxedCrateReddensDiesAndSavesScore()
    {
        Sauna();
        GameObject crate = Go("Crate");
        // One axe hit tints the crate to 150, 105, 105, knocks it from its place and saves 1 under
        // id 0; three more leave it red at alpha 50, kinematic and a trigger.
        Do("goto Axe", "tap F", "goto Crate", "tap Mouse0", "wait 30");
        Assert.Equal("RGBA(150, 105, 105, 255)", Tint(crate.transform));
        Assert.NotEqual(new Vector3(-3, 1.6f, 10), crate.transform.position);
        Assert.Equal(1, Stored(0));
        for (int i = 0; i < 3; i++) Do("goto Crate", "tap Mouse0", "wait 30");
        Assert.Equal("RGBA(150, 0, 0, 50)", Tint(crate.transform));
        Assert.True(crate.GetComponent<Rigidbody>().isKinematic);
        Assert.True(crate.GetComponent<Collider>().isTrigger);
    }

    [Fact]
    public void MotionHelpersMoveSpinPushFadeAndFlicker()
    {
        Sauna();
        // Captured before anything runs, so each helper's own motion shows as a change by the end.
        string[] names = { "Mover", "Rotator", "Pulser", "Orbiter" };
        var before = names.Select(State).ToArray();
        float alpha = Get<SpriteRenderer>("FadingSign").color.a;
        string lights = Lights();
        // Using the spinner turns it past 10 degrees, and using the pusher moves it below z 3.8;
        // after 200 ticks both have stopped, shown by zero velocity and no change over 10 more
        // ticks.
        Do("goto Spinner", "tap E", "wait 10");
        Transform spin = Go("Spinner").transform;
        float y = spin.eulerAngles.y;
        Assert.True(y > 10, "spun " + y);
        Do("goto Pusher", "tap E", "wait 10");
        Transform push = Go("Pusher").transform;
        float z = push.position.z;
        Assert.True(z < 3.8f, "pushed " + z);
        Do("wait 200");
        Assert.Equal(0, push.GetComponent<Rigidbody>().velocity.magnitude, 4);
        y = spin.eulerAngles.y;
        z = push.position.z;
        Do("wait 10");
        Assert.Equal(y, spin.eulerAngles.y);
        Assert.Equal(z, push.position.z);
        for (int i = 0; i < names.Length; i++) Assert.NotEqual(before[i], State(names[i]));
        Assert.NotEqual(alpha, Get<SpriteRenderer>("FadingSign").color.a);
        Assert.NotEqual(lights, Lights());
    }

    /// <summary>
    /// Position, rotation and scale in one string, so a change in any of them compares unequal.
    /// </summary>
    static string State(string n) { Transform t = Go(n).transform; return t.position + " " + t.rotation + " " + t.localScale; }
    /// <summary>
    /// One 1 or 0 per child of the disco ball by whether it is active, relying on Transform
    /// enumerating its children.
    /// </summary>
    static string Lights() { return string.Concat(Go("DiscoBall").transform.Cast<Transform>().Select(c => c.gameObject.activeSelf ? 1 : 0)); }

    [Fact]
    public void CliffTriggerCountsOnlyThePlayer()
    {
        // A sausage placed on the cliff does not earn Tough guy; only the player walking there
        // does.
        Sauna();
        GameObject sausage = Go("Makkara");
        sausage.transform.position = Go("Kallio").transform.position;
        Do("wait 5");
        Assert.False(Got("Tough guy"));
        Do("goto Kallio", "press W", "wait 10", "release W");
        Assert.True(Got("Tough guy"));
    }

    // Rules the jobs rest on -------------------------------------------------------------------

    [Fact]
    public void Rule_PickAndDropWaitForTheSwingToEnd()
    {
        // While the ladle swing is on, F neither drops the bucket nor picks the ladle; 30 ticks
        // later the swap happens, and the bucket lies free with its solid collider on.
        Sauna();
        Do("goto Kiulu", "tap F", "goto Kuuppa", "tap Mouse0", "tap F");
        HandHandler hand = P.GetComponent<HandHandler>();
        Assert.Equal(items.kiulu, hand.CurItem);
        Assert.Null(Go("Kuuppa").transform.parent);
        Do("wait 30", "tap F");
        Assert.Equal(items.kuuppa, hand.CurItem);
        Item kiulu = Get<Item>("Kiulu");
        Assert.Null(kiulu.transform.parent);
        Assert.True(kiulu.solidCol.enabled && !kiulu.hitCol.enabled);
    }

    [Fact]
    public void Rule_PoolHandsTheReturnedObjectOutAgainReset()
    {
        // Two gets while both are out give two different objects.
        Sauna();
        var a = (EffectThing)Pool.GetThing(PEffect.loulyPilvi).MainScript;
        var b = (EffectThing)Pool.GetThing(PEffect.loulyPilvi).MainScript;
        Assert.NotSame(a, b);
        // a is changed in size, rotation and colour and expires within 50 ticks, while b, set
        // later, is still out 60 ticks on, so the next get can only return a, which must come back
        // at its first size, white and unrotated.
        float size = a.MyEff.startSize;
        a.MyEff.startSize *= 3;
        a.Set(Vector3.one, new Vector3(-90, 0, 0), Color.blue);
        Do("wait 50");
        b.Set(Vector3.one);
        Do("wait 60");
        Assert.NotEqual(Pooled, b.transform.position);
        var c = (EffectThing)Pool.GetThing(PEffect.loulyPilvi).MainScript;
        Assert.Same(a, c);
        Assert.Equal(size, c.MyEff.startSize);
        Assert.Equal(Color.white, c.MyEff.startColor);
        Assert.Equal(Vector3.zero, c.transform.localEulerAngles);
        // The quarter log likewise comes back after Deset with zero rotation and no velocity.
        var q = (TreeQuaLogSpawn)Pool.GetThing(AssortedThings.logQuaSpawn).MainScript;
        q.Set(new Vector3(-30, 1, -15), new Vector3(0, 0, 90));
        Do("wait 2");
        q.Deset();
        Assert.Same(q, Pool.GetThing(AssortedThings.logQuaSpawn).MainScript);
        Assert.Equal(Vector3.zero, q.transform.localEulerAngles);
        Assert.Equal(Vector3.zero, q.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void Rule_HeatNeverBelowZero()
    {
        Sauna();
        FirePlaceBehaviour fp = Fp;
        Item log = Get<Item>("Log");
        log.customValue[0] = 3;
        fp.AddBurningDropped(log);
        Do("wait 30");
        float heat = fp.CurHeat;
        Assert.True(heat > 2, "burned " + heat);
        // WaterHit returns the heat it took, capped at what there was: with the heat above 2,
        // taking 10 returns the whole heat and leaves 0.
        Assert.Equal(heat, fp.WaterHit(10));
        Assert.Equal(0, fp.CurHeat);
        // A log worth 0.3 burns briefly and then leaves the fire at 0 rather than below.
        log = Get<Item>("Log2");
        log.customValue[0] = 0.3f;
        fp.AddBurningDropped(log);
        Do("wait 5");
        Assert.True(fp.CurHeat > 0.2f);
        Do("wait 60");
        Assert.Equal(0, fp.CurHeat);
        // Even a drop rate of −1000 stops the room at 0, and the gauge then reads 0 / 2 − 35 + 360
        // = 325.
        HeatManager hm = Hm;
        hm.heatDropRate = -1000;
        hm.CurHeat = 15;
        Do("wait 1");
        Assert.Equal(0, hm.CurHeat);
        Assert.Equal(325, Go("Viisari").transform.localEulerAngles.x, 2);
    }

    [Fact]
    public void Rule_GlowColoursKeepTheirBaseAndCapAtRed()
    {
        // Each glow keeps its own base red (0.3, 0.3, 0.4), and with the fire above 450 every one
        // is capped at 1.
        Sauna();
        Assert.Equal(0.3f, Red("PesaHeat2"), 3);
        Assert.Equal(0.3f, Red("PesaHeat"), 3);
        Assert.Equal(0.4f, Red("Stone1"), 3);
        Item log = Get<Item>("Log");
        log.customValue[0] = 2000;
        Fp.AddBurningDropped(log);
        Do("wait 100");
        Assert.True(Fp.CurHeat > 450, "heat " + Fp.CurHeat);
        foreach (string n in new[] { "PesaHeat2", "PesaHeat", "Stone1", "Stone2", "StoveMetal" }) Assert.Equal(1, Red(n), 3);
    }

    [Fact]
    public void Rule_StoveAnswersByFireplaceHeat()
    {
        // After a long fire, each round sets the heat to h by removing the difference and then
        // splashes: 52 gives loyly, 48 and 17 give loylySmall, and 13 gives only a ground splash.
        Sauna();
        Item log = Get<Item>("Log");
        log.customValue[0] = 100;
        Fp.AddBurningDropped(log);
        Do("wait 300");
        foreach (var (h, sound) in new[] { (52f, "loyly"), (48f, "loylySmall"), (17f, "loylySmall"), (13f, "vesiHitGround") })
        {
            Fp.WaterHit(Fp.CurHeat - h);
            int m = Output.Length;
            Splash();
            Assert.Contains("sound " + sound + "\n", Since(m));
            // Each splash takes between 9.5 and 11 from h, and only the three steam rounds count
            // towards loylyt.
            Assert.InRange(Fp.CurHeat, h - 11, h - 9.5f);
        }
        Assert.Equal(3, Progress(achv.loylyt));
    }

    [Fact]
    public void Rule_BearKilledByABearPawIsFriendlyFire()
    {
        // The bears stand 1.1 apart on z; b is left with 1 hp, and a swings its right paw, killing
        // only b, which counts as both friendly fire and bear hunting.
        Sauna();
        BearManager a = Bear(new Vector3(30, 0.8f, -15)), b = Bear(new Vector3(30, 0.8f, -13.9f));
        Do("wait 1");
        b.myHP = 1;
        a.oikiaKasi.OnBegin();
        Do("wait 3");
        Assert.True(b.IsDead);
        Assert.False(a.IsDead);
        Assert.True(Got("Friendly fire") && Got("Bear hunter"));
    }

    [Fact]
    public void Rule_ScoreSaverKeepsTheBest()
    {
        // Save keeps the best: 20 after 30 still returns and stores 30, and 50 replaces it; a
        // 1-byte file for id 4 does not stop a new save, and the best for id 2 survives a restart.
        Sauna();
        ScoreSaver s = Get<ScoreSaver>("ScoreBoard");
        Assert.Equal(30, s.Save(30, 2));
        Assert.Equal(30, s.Save(20, 2));
        Assert.Equal(30, Stored(2));
        Assert.Equal(50, s.Save(50, 2));
        Assert.Equal(50, Stored(2));
        File.WriteAllBytes(Path.Combine(Dir, "lihic4.snowman"), new byte[] { 1 });
        Assert.Equal(5, s.Save(5, 4));
        Restart();
        Sauna();
        Assert.Equal(50, Get<ScoreSaver>("ScoreBoard").Save(40, 2));
    }

    [Fact]
    public void Rule_MoverCountsDownThenStopsAndEndsOnce()
    {
        // A useCount of 2 drops to 1 within 60 ticks and to 0 within 160, yet the mover stays on;
        // within 100 more it stops at y 6.5, and onEnd has fired once, which further ticks do not
        // repeat.
        Sauna();
        MoverDefault mv = Get<MoverDefault>("Mover");
        int ends = 0;
        mv.onEnd.AddListener(() => ends++);
        mv.Reset();
        mv.useCount = 2;
        Do("wait 60");
        Assert.Equal(1, mv.useCount);
        Do("wait 100");
        Assert.Equal(0, mv.useCount);
        Assert.True(mv.IsOn);
        Assert.Equal(0, ends);
        Do("wait 100");
        Assert.False(mv.IsOn);
        Assert.Equal(1, ends);
        Assert.Equal(6.5f, mv.transform.position.y, 3);
        Do("wait 100");
        Assert.Equal(1, ends);
        Assert.Equal(6.5f, mv.transform.position.y, 3);
    }

    [Fact]
    public void Rule_CrateDefenceCountsOnlyXAndYBeyondIt()
    {
        // Damage with x and y of size 1 moves and tints nothing even with z at 40; going beyond
        // that on x (−2.5) or y (−3) lowers green and blue, by 23 and then by 30.
        Sauna();
        ObjectHandler oh = Get<ObjectHandler>("Crate");
        Vector3 at = oh.transform.position;
        oh.DealDamage(new Vector3(1, -1, 40));
        Do("wait 5");
        Assert.Equal(at, oh.transform.position);
        Assert.Equal("RGBA(150, 150, 150, 255)", Tint(oh));
        oh.DealDamage(new Vector3(-2.5f, 0.5f, 0));
        Assert.Equal("RGBA(150, 127, 127, 255)", Tint(oh));
        oh.DealDamage(new Vector3(0.5f, -3, 9));
        Assert.Equal("RGBA(150, 97, 97, 255)", Tint(oh));
    }

    /// <summary>
    /// Color32 prints as RGBA(r, g, b, a) with 0–255 channels, so tints compare as text.
    /// </summary>
    static string Tint(Component c) { return ((Color32)c.GetComponent<MeshRenderer>().material.color).ToString(); }

    [Fact]
    public void Rule_EffectVolumeReachesContinuousAudio()
    {
        // Effect volume 0.25 reaches continuous sounds both in the scene (Stream) and on a spawned
        // bear, while the ambient Birds and the echo Radio stay at 1.
        Sauna();
        BearManager bear = Bear(new Vector3(30, 0.8f, -15));
        Do("wait 1", "tap Escape", "wait 30", "click settings", "wait 30", "set effect 0.25");
        Assert.Equal(0.25f, Get<AudioSource>("Stream").volume);
        Assert.Equal(0.25f, bear.contA.GetComponent<AudioSource>().volume);
        Assert.Equal(1, Get<AudioSource>("Birds").volume);
        Assert.Equal(1, Get<AudioSource>("Radio").volume);
    }
}
