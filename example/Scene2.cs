// Stand-in for the engine's scene 2 (the sauna), built in code with the fields, events and data the editor would have held.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public static class Scene2
{
    /// <summary>
    /// Layer numbers: U for usable objects, P for pickable ones, G for the terrain, PL for the
    /// player's own parts. As masks, 1 &lt;&lt; U is 256, 1 &lt;&lt; P is 512, 1 &lt;&lt; G is 1024
    /// and 1 &lt;&lt; PL is 2048.
    /// </summary>
    const int U = 8, P = 9, G = 10, PL = 11;
    static readonly Color Wood = new Color(0.55f, 0.35f, 0.2f), Skin = new Color(0.9f, 0.7f, 0.6f), Grey = new Color(0.5f, 0.5f, 0.5f);

    /// <summary>
    /// Order matters where later parts reference earlier ones: the player before ClientManager, the
    /// makkara prefab before the bathers and the bear, and the fireplace, door and window before
    /// HeatManager.
    /// </summary>
    public static void Build(Game g)
    {
        GameObject pl = O("Player", null, Vector3.zero, PL);
        Rigidbody prb = pl.AddComponent<Rigidbody>();
        // Drag and frozen rotation keep the body upright and let it slow down once it is no longer
        // pushed.
        prb.drag = 2;
        prb.constraints = RigidbodyConstraints.FreezeRotation;
        // The body box is centred 0.95 up and is 1.6 tall, so it spans 0.15 to 1.75 above the
        // player's origin.
        Kit.Box(pl, new Vector3(0, 0.95f, 0), new Vector3(0.6f, 1.6f, 0.6f), false);
        MeshRenderer bodyMesh = Mr(pl, Skin);
        PlayerManager pm = C<PlayerManager>(pl);
        PlayerControl pc = C<PlayerControl>(pl);
        HandHandler hh = C<HandHandler>(pl);
        FeetMovement fm = C<FeetMovement>(pl);
        pm.control = pc;
        pm.hp = 100;
        // A bear paw (karhunKapala) acting on the player calls AddHP(-10).
        Act(pl, () => pm.AddHP(-10), items.karhunKapala);
        pm.notToShowMeshes = new[] { bodyMesh };
        pc.moveSpeed = 3;
        pc.jumpForce = 4;
        pc.jumpCount = 1;
        fm.feet1 = O("Foot1", pl.transform, new Vector3(-0.15f, 0.1f, 0), PL).transform;
        fm.feet2 = O("Foot2", pl.transform, new Vector3(0.15f, 0.1f, 0), PL).transform;
        fm.speed = 2;
        fm.moveAmount = 0.2f;
        // The feet trigger is where JumpCheck looks for ground; resetMask holds only layer G,
        // value 1024.
        GameObject feet = O("Feet", pl.transform, Vector3.zero, PL);
        Kit.Box(feet, new Vector3(0.4f, 0.1f, 0.4f), true);
        JumpCheck jc = C<JumpCheck>(feet);
        jc.myCon = pc;
        jc.resetMask = 1 << G;
        // The view sits 1.6 up; Game.Goto reads this height through the rayer to bring the view
        // level with a target.
        GameObject view = O("View", pl.transform, new Vector3(0, 1.6f, 0), PL);
        Rayer ray = C<Rayer>(view);
        ray.rayPoint = view.transform;
        ray.distance = 3;
        // Rays check the usable and pickable layers together, 256 | 512 = 768, and the two single
        // masks then tell the hits apart.
        ray.allToCheck = (1 << U) | (1 << P);
        ray.usable = 1 << U;
        ray.pickable = 1 << P;
        pm.rayer = ray;
        view.AddComponent<Camera>();
        C<SceneCamera>(view);
        // Each Chain call gives four nested nodes X, Y, Z and Rot, assigned here in that order to
        // the hand handler's matching fields.
        Transform[] r = Chain("RightHand", view.transform), l = Chain("LeftHand", view.transform), it = Chain("Item", view.transform);
        hh.rightHandX = r[0]; hh.rightHandY = r[1]; hh.rightHandZ = r[2]; hh.rightHandRot = r[3];
        hh.leftHandX = l[0]; hh.leftHandY = l[1]; hh.leftHandZ = l[2]; hh.leftHandRot = l[3];
        hh.itemX = it[0]; hh.itemY = it[1]; hh.itemZ = it[2]; hh.itemRot = it[3];
        hh.handPoint = O("HandPoint", it[3], new Vector3(0, 0, 0.3f), PL).transform;
        // An empty-hand item of type none is given to PlayerControl as bareHand.
        Item bare = C<Item>(O("BareHand", view.transform, Vector3.zero, PL));
        bare.myType = items.none;
        pc.bareHand = bare;

        GameObject cmo = new GameObject("ClientManager");
        ClientManager cm = C<ClientManager>(cmo);
        cm.myManager = pm;
        C<clientRayer>(cmo);
        C<ClientControl>(cmo);
        RectTransform hud = Kit.Rect("HUD", cmo.transform);
        hud.gameObject.AddComponent<Canvas>();
        // These four HUD texts are the ones Game.OnText prints through ClientManager; the first
        // three get faders, ggTxt gets none.
        cm.useFaderTxt = Kit.Txt("UseText", hud, "");
        cm.useFader = Fader(cm.useFaderTxt);
        cm.PickFaderTxt = Kit.Txt("PickText", hud, "");
        cm.PickFader = Fader(cm.PickFaderTxt);
        cm.notifyTxt = Kit.Txt("NotifyText", hud, "");
        cm.notifyFader = Fader(cm.notifyTxt);
        cm.ggTxt = Kit.Txt("GGText", hud, "");

        ItemManager im = C<ItemManager>(new GameObject("ItemManager"));
        // One HandAnim per items value, in enum order: kivaari gets 0.2 s. Kirves, kiulu, kuuppa
        // and the three halko types get 0.4 s, a 60° item tilt and a 0.3 push. Everything else
        // gets 0.5 s with no item motion.
        im.anims = new HandAnim[Enum.GetNames(typeof(items)).Length];
        for (int i = 0; i < im.anims.Length; i++)
        {
            items t = (items)i;
            bool swing = t == items.kirves || t == items.kiulu || t == items.kuuppa || t == items.halko || t == items.halkoPuolikas || t == items.halkoNeljannes;
            im.anims[i] = Anim(t == items.kivaari ? 0.2f : swing ? 0.4f : 0.5f, swing ? new Vector3(60, 0, 0) : Vector3.zero, swing ? new Vector3(0, 0, 0.3f) : Vector3.zero);
        }

        PoolOfThings pool = C<PoolOfThings>(new GameObject("PoolOfThings"));
        // Effects: one prefab per PEffect name in enum order; loulyPilvi lasts 2 s, the rest 0.5
        // s.
        GOList fx = new GOList { gameObjects = new List<GameObject>() };
        foreach (string n in Enum.GetNames(typeof(PEffect))) fx.gameObjects.Add(Eff(n, n == "loulyPilvi" ? 2 : 0.5f));
        GOList asr = new GOList { gameObjects = new List<GameObject>() };
        // The pool's log templates carry their burn value in customValue: 120 for a log, 60 for a
        // half and 30 for a quarter.
        Item li = LogBody("PoolLog", null, Vector3.zero, 0.6f, items.halko, 120);
        LogBehaviour lb = C<LogBehaviour>(li.gameObject);
        TreeLogSpawn ls = C<TreeLogSpawn>(li.gameObject);
        Act(li.gameObject, lb.OnHit, items.kirves);
        // Link hooks the spawn's OnInstantiate to LinkOfThings.onInstantiate and its Deset to the
        // item's killEvent.
        Link(li, ls, ls.OnInstantiate, ls.Deset);
        Item hi = LogBody("PoolLogHalf", null, Vector3.zero, 0.5f, items.halkoPuolikas, 60);
        LogHalfBehaviour hb = C<LogHalfBehaviour>(hi.gameObject);
        hb.pointOfHit = O("PointOfHit", hi.transform, new Vector3(0, 0, 0.3f)).transform;
        TreeHalfLodSpawn hs = C<TreeHalfLodSpawn>(hi.gameObject);
        Act(hi.gameObject, hb.OnHit, items.kirves);
        hi.shootBeginEvent.AddListener(hb.OnBegin);
        hi.shootEndEvent.AddListener(hb.OnEnd);
        Link(hi, hs, hs.OnInstantiate, hs.Deset);
        Item qi = LogBody("PoolLogQuarter", null, Vector3.zero, 0.4f, items.halkoNeljannes, 30);
        LogQuaBehaviour qb = C<LogQuaBehaviour>(qi.gameObject);
        qb.pointOfHit = O("PointOfHit", qi.transform, new Vector3(0, 0, 0.3f)).transform;
        TreeQuaLogSpawn qs = C<TreeQuaLogSpawn>(qi.gameObject);
        Act(qi.gameObject, qb.OnHit, items.kirves);
        qi.shootBeginEvent.AddListener(qb.OnBegin);
        qi.shootEndEvent.AddListener(qb.OnEnd);
        Link(qi, qs, qs.OnInstantiate, qs.Deset);
        // The water ball is a kinematic body with a disabled trigger sphere; its item type vesi is
        // what the kiuas reacts to further down.
        GameObject wb = new GameObject("WaterBall");
        Rigidbody wrb = wb.AddComponent<Rigidbody>();
        wrb.isKinematic = true;
        SphereCollider wc = wb.AddComponent<SphereCollider>();
        wc.radius = 0.15f;
        wc.isTrigger = true;
        wc.enabled = false;
        Item wi = C<Item>(wb);
        wi.myType = items.vesi;
        wi.solidCol = wi.rayCol = wc;
        WaterBehaviour w = C<WaterBehaviour>(wb);
        w.main = Ps(O("Main", wb.transform, Vector3.zero), 1);
        w.trail = Ps(O("Trail", wb.transform, Vector3.zero), 1);
        w.splash = Ps(O("Splash", wb.transform, Vector3.zero), 0.3f);
        w.myDir = C<WaterDirection>(O("WaterDirection", wb.transform, Vector3.zero));
        w.myDir.myRB = wrb;
        LinkOfThings wl = C<LinkOfThings>(wb);
        wl.mainScript = w;
        wl.onInstantiate.AddListener(w.OnInstantiate);
        asr.gameObjects.AddRange(new[] { Kit.Prefab(li.gameObject), Kit.Prefab(hi.gameObject), Kit.Prefab(qi.gameObject), Kit.Prefab(wb) });
        // List positions: 0 and 2 stay empty, 1 holds the effects, and 3 holds the log, half-log,
        // quarter-log and water prefabs in that order.
        pool.poolThings = new List<GOList> { new GOList { gameObjects = new List<GameObject>() }, fx, new GOList { gameObjects = new List<GameObject>() }, asr };

        // One makkara prefab is shared by the saunaman, bilejabs and the bear.
        GameObject makkaraPrefab = Kit.Prefab(Makkara("Makkara", Vector3.zero));

        GameObject ter = O("Terrain", null, new Vector3(0, -1, 0), G);
        // The terrain box is 2 tall and centred at y -1, so its top face is at y 0.
        Kit.Box(ter, new Vector3(80, 2, 38));
        GameObject lake = O("Lake", null, new Vector3(0, 1.6f, 20), U);
        // Lake trigger: the centre offset (0, 0.9, 5) from the object at (0, 1.6, 20) puts it at
        // (0, 2.5, 25), spanning x -12..12, y -2..7 and z 20..30.
        Kit.Box(lake, new Vector3(0, 0.9f, 5), new Vector3(24, 9, 10), true);
        LakeBehaviour lk = C<LakeBehaviour>(lake);
        C<JarviBearer>(lake);
        // Using a kiulu or a kuuppa on the lake calls FillThing.
        Act(lake, lk.FillThing, items.kiulu, items.kuuppa);
        GameObject kal = O("Kallio", null, new Vector3(4, 6.6f, 17.5f));
        Kit.Box(kal, new Vector3(2, 3, 2), true);
        C<AchievementEnter>(kal).achviement = achv.kovis;

        GameObject tree = O("Tree", null, new Vector3(-8, 1.6f, 10));
        Rigidbody trb = tree.AddComponent<Rigidbody>();
        trb.isKinematic = true;
        trb.drag = 5;
        // The trunk box spans 0.75 ± 2.25, that is -1.5..3 locally, or 0.1..4.6 in world height.
        Kit.Box(tree, new Vector3(0, 0.75f, 0), new Vector3(1, 4.5f, 1), false);
        Mr(tree, Wood);
        TreeBehaviour tb = C<TreeBehaviour>(tree);
        tb.allowRandomize = false;
        tb.myHP = 10;
        tb.myRipHp = 10;
        // The tree keeps its Interract in myI; kirves, luoti and karhunKapala all call TakeHit.
        tb.myI = Act(tree, tb.TakeHit, items.kirves, items.luoti, items.karhunKapala);
        GameObject leaves = O("Leaves", tree.transform, new Vector3(0, 4, 0));
        Kit.Box(leaves, new Vector3(2.5f, 1.5f, 2.5f));
        Mr(leaves, new Color(0.1f, 0.6f, 0.1f));
        LeavesBehaviour lvb = C<LeavesBehaviour>(leaves);
        Act(leaves, lvb.TakeHit, items.kirves, items.luoti);
        GameObject top = O("Latva", tree.transform, new Vector3(0, 6, 0));
        // Latva is a tall trigger, 9.4 units high and centred 6 above the trunk's origin, and it
        // points back to the tree.
        Kit.Box(top, new Vector3(1, 9.4f, 1), true);
        C<MasterLeaf>(top).myMain = tb;

        // s and h are reused: each Thing call overwrites them with that object's solid and hit
        // boxes.
        BoxCollider s, h;
        GameObject axe = Thing("Axe", new Vector3(-12, 1.6f, -5), 0.5f, Grey, out s, out h);
        AxeBehaviour ab = C<AxeBehaviour>(axe);
        ab.pointOfHit = O("PointOfHit", axe.transform, new Vector3(-0.3f, 0.3f, 0.8f)).transform;
        // The hit box Thing made for the axe becomes its hitCol; axe damage is 5.
        Itm(axe, items.kirves, s, h, ab.OnBegin, ab.OnEnd).damage = 5;

        GameObject rifle = Thing("Rifle", new Vector3(-9, 1.6f, -5), 0.5f, Wood, out s, out h);
        KivaariBehaviour kb = C<KivaariBehaviour>(rifle);
        kb.piippuT = O("Piippu", rifle.transform, new Vector3(-0.3f, 0.3f, -0.4f)).transform;
        kb.piippuT.localEulerAngles = new Vector3(0, 180, 0);
        kb.line = O("Trail", rifle.transform, Vector3.zero).AddComponent<LineRenderer>();
        kb.line.material = new Material { color = Color.yellow };
        kb.line.enabled = false;
        kb.shootLenght = 50;
        kb.trailFadeTime = 1;
        // The shot mask is every layer except pickable, terrain and player: ~(512 | 1024 | 2048) =
        // ~3584.
        kb.hitMasK = ~((1 << P) | (1 << PL) | (1 << G));
        kb.myCol = s;
        // The bullet is a separate luoti item with damage 10, tied to the player's transform;
        // luoti is the type that the tree, leaves, window, bear and bather limbs react to.
        kb.myI = C<Item>(O("Bullet", rifle.transform, Vector3.zero));
        kb.myI.myType = items.luoti;
        kb.myI.damage = 10;
        kb.myI.ParentMainTransform = pl.transform;
        Itm(rifle, items.kivaari, s, h, kb.OnBegin, null);

        GameObject kiulu = Thing("Kiulu", new Vector3(-6, 1.6f, -5), 0.8f, Wood, out s, out h);
        KiuluBehaviour kub = C<KiuluBehaviour>(kiulu);
        kub.pointOfHit = O("PointOfHit", kiulu.transform, new Vector3(-0.3f, 0.3f, 0.8f)).transform;
        kub.water = O("Water", kiulu.transform, Vector3.zero).transform;
        Mr(kub.water.gameObject, Color.blue);
        // The kiulu starts empty; using a kuuppa on it calls FillThing, and its custom event calls
        // Fill.
        kub.fillAmount = 0;
        Act(kiulu, kub.FillThing, items.kuuppa);
        Itm(kiulu, items.kiulu, s, h, kub.OnBegin, kub.OnEnd).customEvent = new[] { Ev(kub.Fill) };

        GameObject kuuppa = Thing("Kuuppa", new Vector3(-3, 1.6f, -5), 0.4f, Wood, out s, out h);
        KuuppaBehaviour kpb = C<KuuppaBehaviour>(kuuppa);
        kpb.pointOfHit = O("PointOfHit", kuuppa.transform, new Vector3(-0.3f, 0.3f, 1.2f)).transform;
        kpb.water = O("Water", kuuppa.transform, Vector3.zero).transform;
        Mr(kpb.water.gameObject, Color.blue);
        // The kuuppa's water model starts hidden.
        kpb.water.gameObject.SetActive(false);
        kpb.throwForce = new Vector2(6, 0);
        Item ki = Itm(kuuppa, items.kuuppa, s, h, kpb.OnBegin, kpb.OnEnd);
        ki.customEvent = new[] { Ev(kpb.FillOne) };
        ki.dropEvent.AddListener(kpb.OnDrop);

        for (int i = 0; i < 3; i++)
        {
            // Three logs named Log, Log2 and Log3, placed at z -5, -8 and -11.
            Item log = LogBody(i == 0 ? "Log" : "Log" + (i + 1), null, new Vector3(3, 1.6f, -5 - 3 * i), 0.6f, items.halko, 120);
            LogBehaviour slb = C<LogBehaviour>(log.gameObject);
            Act(log.gameObject, slb.OnHit, items.kirves);
            log.shootBeginEvent.AddListener(slb.OnBegin);
            log.shootEndEvent.AddListener(slb.OnEnd);
        }

        Makkara("Makkara", new Vector3(6, 1.6f, -5));
        // Small items pass swing false, so Thing makes no hit box and Itm receives null for
        // hitCol.
        GameObject sieni = Thing("Sieni", new Vector3(9, 1.6f, -5), 0.3f, Color.red, out s, out h, false);
        SieniBehaviour sb = C<SieniBehaviour>(sieni);
        Itm(sieni, items.sieni, s, null, sb.OnBegin, sb.OnEnd);
        GameObject pullo = Thing("Pullo", new Vector3(12, 1.6f, -5), 0.3f, Color.cyan, out s, out h, false);
        PulloBehaviour pb = C<PulloBehaviour>(pullo);
        Itm(pullo, items.pullo, s, null, pb.OnBegin, pb.OnEnd);
        GameObject sand = Thing("Sandaali", new Vector3(15, 1.6f, -5), 0.3f, Color.black, out s, out h, false);
        SandaaliBehaviour sdb = C<SandaaliBehaviour>(sand);
        sdb.force = new Vector2(6, 1);
        // The sandaali gets only an end action, no begin action.
        Itm(sand, items.sandaali, s, null, null, sdb.OnEnd);

        GameObject fp = O("Fireplace", null, new Vector3(8, 1.6f, 5), U);
        Kit.Box(fp, new Vector3(1.6f, 1.6f, 1.6f), true);
        FirePlaceBehaviour fb = C<FirePlaceBehaviour>(fp);
        // A held log of any of the three sizes is taken by AddBurningHeld.
        Act(fp, fb.AddBurningHeld, items.halko, items.halkoPuolikas, items.halkoNeljannes);
        fb.burnablesA = new[] { items.halko, items.halkoPuolikas, items.halkoNeljannes };
        fb.burnablesB = new[] { items.sandaali, items.makkara, items.sieni };
        fb.burnValueOfAny = 10;
        fb.cooldownRate = 0.01f;
        fb.solidCooldownAmount = 0.5f;
        fb.burningSpeedRate = 0.5f;
        fb.solidBurningAmount = 5;
        // These debug TextMeshes are not passed to Game.Show, so their changes are not printed.
        fb.DEBUG = O("FireDebug", fp.transform, new Vector3(0, 1.2f, 0)).AddComponent<TextMesh>();
        fb.DEBUGB = O("FireDebugB", fp.transform, new Vector3(0, 1.4f, 0)).AddComponent<TextMesh>();
        fb.dusts = new Transform[3];
        fb.fires = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            // Three dust points and three fire points sit side by side at x -0.2, 0 and 0.2.
            fb.dusts[i] = O("Dust" + (i + 1), fp.transform, new Vector3(i * 0.2f - 0.2f, -0.6f, 0)).transform;
            fb.fires[i] = O("Fire" + (i + 1), fp.transform, new Vector3(i * 0.2f - 0.2f, -0.4f, 0)).transform;
        }
        fb.dust0 = O("Dust0", fp.transform, new Vector3(0, -0.7f, 0)).transform;
        fb.fire0 = O("Fire0", fp.transform, new Vector3(0, -0.5f, 0)).transform;
        fb.metalPieces = new[] { new ObjMaterial { myRend = Mr(O("StoveMetal", fp.transform, new Vector3(0, 0.7f, 0)), new Color(0.2f, 0.2f, 0.2f)), materialSlots = new[] { 0 } } };
        fb.stonePieces = new[] { Mr(O("Stone1", fp.transform, new Vector3(-0.3f, 0.8f, 0)), new Color(0.4f, 0.4f, 0.4f)), Mr(O("Stone2", fp.transform, new Vector3(0.3f, 0.8f, 0)), new Color(0.4f, 0.4f, 0.4f)) };
        fb.pesaHeatRend = Mr(O("PesaHeat", fp.transform, new Vector3(0, -0.3f, 0.5f)), new Color(0.3f, 0.1f, 0.1f));
        fb.pesaHeatRend2 = Mr(O("PesaHeat2", fp.transform, new Vector3(0, -0.3f, -0.5f)), new Color(0.3f, 0.1f, 0.1f));
        fb.pesaLight = O("PesaLight", fp.transform, Vector3.zero).AddComponent<Light>();
        fb.myA = Src(fp, "fire", 5, false);

        GameObject door = O("Door", null, new Vector3(6, 1.6f, 1.5f), U);
        Kit.Box(door, new Vector3(1, 2, 1));
        Mr(door, Wood);
        DoorBehaviour db = C<DoorBehaviour>(door);
        db.openAngle = 90;
        db.speed = 90;
        // The door is used with an empty hand (items.none).
        Act(door, db.Use, items.none);

        GameObject frame = O("WindowFrame", null, new Vector3(13, 1.6f, 1.5f));
        GameObject win = O("Window", frame.transform, Vector3.zero);
        Kit.Box(win, new Vector3(1, 1, 1));
        Mr(win, new Color(0.8f, 0.9f, 1f));
        GlassBehaviour gb = C<GlassBehaviour>(win);
        Act(win, gb.BreakGlass, items.luoti, items.kirves);
        gb.breakForce = 2;
        gb.lifeTime = 3;
        gb.rootObj = frame;
        gb.pieces = new Rigidbody[4];
        for (int i = 0; i < 4; i++)
        {
            // Four hidden glass pieces, one per quadrant: i 0 and 1 sit 0.25 up, i 2 and 3 sit
            // 0.25 down; even i are at +0.25 on z and odd i at -0.25.
            GameObject pc2 = O("GlassPiece" + i, win.transform, new Vector3(0, i < 2 ? 0.25f : -0.25f, i % 2 == 0 ? 0.25f : -0.25f));
            gb.pieces[i] = pc2.AddComponent<Rigidbody>();
            gb.pieces[i].drag = 3;
            pc2.SetActive(false);
        }

        GameObject hmo = O("HeatManager", null, new Vector3(9.5f, 3.5f, 6.5f));
        HeatManager hm = C<HeatManager>(hmo);
        hm.viisari = O("Viisari", hmo.transform, Vector3.zero).transform;
        // HeatManager receives the same frame, door and fireplace built above.
        hm.window = frame;
        hm.door = db;
        hm.DEBUG = O("HeatDebug", hmo.transform, new Vector3(0, 0.3f, 0)).AddComponent<TextMesh>();
        hm.DEBUGB = O("HeatDebugB", hmo.transform, new Vector3(0, 0.5f, 0)).AddComponent<TextMesh>();
        hm.pesa = fb;
        hm.staticHeatingRate = 0;
        hm.heatingPercentage = 1;
        // The drop rates are negative: -1 for the base rate and -3 each for the window and the
        // door.
        hm.heatDropRate = -1;
        hm.windowHeatDropRate = -3;
        hm.doorHeatDropRate = -3;
        hm.pesaHeatRateToTemperature = 0.6f;
        hm.roomTemperatureAffectSpeed = 3;

        GameObject kiuas = O("Kiuas", null, new Vector3(11, 1.6f, 5), U);
        Kit.Box(kiuas, new Vector3(1.2f, 1.2f, 1.2f), true);
        Mr(kiuas, new Color(0.2f, 0.2f, 0.2f));
        KiuasBehaviour kib = C<KiuasBehaviour>(kiuas);
        kib.pesa = fb;
        kib.mittari = hm;
        kib.decreaseToPesaHeat = 10;
        kib.pesaToMittariRate = 0.2f;
        // A vesi item hitting the kiuas calls OnWaterHit.
        Act(kiuas, kib.OnWaterHit, items.vesi);

        GameObject sm = O("Saunaman", null, new Vector3(8, 1.4f, 10));
        Rigidbody srb = sm.AddComponent<Rigidbody>();
        srb.isKinematic = true;
        // Kinematic, with every axis frozen.
        srb.constraints = RigidbodyConstraints.FreezeAll;
        Kit.Box(sm, new Vector3(0.8f, 1.6f, 0.6f));
        MeshRenderer smSkin = Mr(sm, Skin);
        saunaman sa = C<saunaman>(sm);
        // A karhunKapala acting on the saunaman calls Xplode.
        Act(sm, sa.Xplode, items.karhunKapala);
        sa.target = O("SaunamanUpper", sm.transform, Vector3.zero).transform;
        sa.myHeat = hm;
        sa.startRot = 0; sa.endRot = 40; sa.endPos = new Vector3(0, -0.1f, 0.1f);
        sa.offSet = 0.2f; sa.offSetSpeed = 10; sa.minHeat = 30; sa.maxHeat = 90;
        sa.targetColorA = new Color(1, 0.3f, 0.3f); sa.targetColorB = new Color(0.5f, 0, 0);
        sa.commentTime = 5;
        sa.maggara = makkaraPrefab;
        GameObject hand = O("SaunamanHand", sm.transform, new Vector3(0.5f, 0, 0.4f));
        sa.handMover = C<MoverDefault>(hand);
        sa.handMover.speed = new Vector3(0, 0.2f, 0);
        sa.handMover.isOn = true;
        // The head's fatal event calls Fatal(true), and sa.skins then holds both the body and the
        // head renderers.
        MeatBehaviour head = Bather(sa.target, "Saunaman", sa, null, () => sa.Fatal(true));
        sa.skins = new[] { smSkin, head.GetComponent<MeshRenderer>() };

        GameObject bj = O("Bilejabs", null, new Vector3(14, 1.4f, 10));
        Rigidbody brb = bj.AddComponent<Rigidbody>();
        brb.isKinematic = true;
        brb.constraints = RigidbodyConstraints.FreezeAll;
        bilejabs bb = C<bilejabs>(bj);
        // The bilejabs body is a capsule of radius 0.4 and height 1.6 instead of a box.
        bb.bodyCol = bj.AddComponent<CapsuleCollider>();
        bb.bodyCol.radius = 0.4f;
        bb.bodyCol.height = 1.6f;
        bb.bodyWTF = new Vector2(0.8f, -0.4f);
        Mr(bj, Skin);
        Act(bj, bb.Xplode, items.karhunKapala);
        bb.targetRot = O("BilejabsUpper", bj.transform, Vector3.zero).transform;
        bb.rotSpeedy = 30; bb.rotChangeSpeed = 0.5f; bb.commentTime = 5;
        bb.maggara = makkaraPrefab;
        // The same limb set as the saunaman, with bilejabs as owner and bb.Fatal as the head's
        // fatal action.
        Bather(bb.targetRot, "Bilejabs", null, bb, bb.Fatal);

        KarhuSpawner ks = C<KarhuSpawner>(new GameObject("KarhuSpawner"));
        // The bear is built once and turned into the spawner's prefab.
        ks.karhu = Kit.Prefab(Bear(makkaraPrefab));
        ks.spawnPoints = new Transform[4];
        Vector3[] sp0 = { new Vector3(-4, 0.8f, 18.6f), new Vector3(-18, 0.8f, -12), new Vector3(22, 0.8f, -12), new Vector3(-22, 0.8f, 12) };
        // The spawner object is created at the origin, so these local spawn points are also world
        // points.
        for (int i = 0; i < 4; i++) ks.spawnPoints[i] = O("BearSpawn" + (i + 1), ks.transform, sp0[i]).transform;
        ks.MaxBearCount = 1;
        ks.maxIncreaseRate = 60;
        ks.spawnTime = 2;
        ks.spawnDistanceToPlayer = 10;

        GameObject box = O("BoomBox", null, new Vector3(17, 1.6f, 5), U);
        Kit.Box(box, new Vector3(0.8f, 0.6f, 0.6f));
        // The boombox gets an AudioSource with no clip; its two songs are 120 s each.
        Src(box, null, 0, false);
        BoomBoxBehaviour bbx = C<BoomBoxBehaviour>(box);
        bbx.songs = new[] { Kit.Clip("humppa", 120), Kit.Clip("tango", 120) };
        Act(box, bbx.ChangeSong, items.none);
        GameObject disco = O("DiscoBall", null, new Vector3(17, 5, 9));
        DiscoBall dsb = C<DiscoBall>(disco);
        dsb.goz = new gos[2];
        for (int i = 0; i < 2; i++)
        {
            dsb.goz[i].g = new GameObject[3];
            for (int j = 0; j < 3; j++)
            {
                // Six lights in a 2 × 3 grid at x -1, 0, 1 and z -0.5, 0.5; the middle column (j
                // == 1) starts inactive.
                dsb.goz[i].g[j] = O("DiscoLight" + i + j, disco.transform, new Vector3(j - 1, -0.5f, i - 0.5f));
                dsb.goz[i].g[j].AddComponent<Light>();
                dsb.goz[i].g[j].SetActive(j != 1);
            }
        }
        GameObject amb = O("Birds", null, new Vector3(0, 8, 0));
        C<AmbientObject>(amb);
        // Birds and radio loop and are started here, because Src never plays on awake.
        Src(amb, "birds", 60, true).Play();
        GameObject mus = O("Radio", null, new Vector3(-16, 1.6f, 12));
        C<MusicObject>(mus);
        Src(mus, "radio", 180, true).Play();
        GameObject strm = O("Stream", null, new Vector3(-16, 1.6f, 8), U);
        Kit.Box(strm, new Vector3(1, 1, 1));
        Src(strm, null, 0, false);
        ContinuousAudio ca = C<ContinuousAudio>(strm);
        // Using the stream with an empty hand asks its ContinuousAudio to replay
        // vesiCollisionHuge.
        Act(strm, () => ca.TryReplay(ae.vesiCollisionHuge), items.none);

        GameObject crate = O("Crate", null, new Vector3(-3, 1.6f, 10));
        Rigidbody crb = crate.AddComponent<Rigidbody>();
        crb.drag = 5;
        Kit.Box(crate, Vector3.one);
        Mr(crate, new Color32(150, 150, 150, 255));
        ObjectHandler oh = C<ObjectHandler>(crate);
        oh.maxHP = 10;
        oh.defence = 1;
        ScoreSaver saver = C<ScoreSaver>(O("ScoreBoard", null, new Vector3(-3, 4, 12)));
        // Two actions for the same item type on one Interract: first the damage with the given
        // vector, then saving oh.scores.
        Act(crate, () => oh.DealDamage(new Vector3(3, 2, 0)), items.kirves);
        Act(crate, () => saver.Save(oh.scores), items.kirves);

        GameObject spin = O("Spinner", null, new Vector3(-16, 1.6f, 0), U);
        Kit.Box(spin, Vector3.one);
        SpinXYZ sx = C<SpinXYZ>(spin);
        sx.antiSpin = new Vector3(90, 90, 90);
        sx.hardCap = new Vector3(720, 720, 720);
        // Empty-hand use adds 360 around Y; hardCap is 720 and antiSpin 90 per axis.
        Act(spin, () => sx.AddSpin(new Vector3(0, 360, 0)), items.none);
        GameObject push = O("Pusher", null, new Vector3(-16, 1.6f, 4), U);
        Kit.Box(push, Vector3.one);
        push.AddComponent<Rigidbody>();
        PushForceXYZ px = C<PushForceXYZ>(push);
        px.antiForce = new Vector3(2, 2, 2);
        px.hardCap = new Vector3(5, 5, 5);
        // Empty-hand use pushes -3 on Z; antiForce is 2 and hardCap 5 per axis.
        Act(push, () => px.AddForce(new Vector3(0, 0, -3)), items.none);
        MoverDefault mv = C<MoverDefault>(O("Mover", null, new Vector3(-12, 6, 14)));
        mv.speed = new Vector3(0, 0.5f, 0);
        mv.isOn = true;
        RotationerDefault rd = C<RotationerDefault>(O("Rotator", null, new Vector3(-10, 6, 14)));
        rd.speed = new Vector3(0, 0, 30);
        rd.isOn = true;
        ScalePulseDefault sp = C<ScalePulseDefault>(O("Pulser", null, new Vector3(-6, 6, 14)));
        sp.speed = new Vector3(0.2f, 0.2f, 0.2f);
        sp.isOn = true;
        GameObject spr = O("FadingSign", null, new Vector3(-4, 6, 14));
        spr.AddComponent<SpriteRenderer>().sprite = Kit.Spr("sign");
        FadeSprite fs = C<FadeSprite>(spr);
        fs.isOn = true;
        fs.speed = 0.5f;
        C<RotateAroundXYZ>(O("Orbiter", null, new Vector3(-2, 6, 14))).speed = new Vector3(0, 45, 0);
    }

    /// <summary>
    /// Builds a head, two arms and two legs under upper, and only the head is fatal. Exactly one of
    /// a and b is passed non-null, naming the bather that owns the limbs.
    /// </summary>
    static MeatBehaviour Bather(Transform upper, string n, saunaman a, bilejabs b, UnityAction fatal)
    {
        // The head sits 1.2 up, the arms at x ±1.6 and y 0.3, and the legs at x ±0.8 and y -0.9,
        // all relative to upper.
        MeatBehaviour head = Limb(n + "Head", upper, new Vector3(0, 1.2f, 0), false, a, b);
        head.fatal = true;
        head.fatalEvent.AddListener(fatal);
        Limb(n + "ArmL", upper, new Vector3(-1.6f, 0.3f, 0), false, a, b);
        Limb(n + "ArmR", upper, new Vector3(1.6f, 0.3f, 0), false, a, b);
        Limb(n + "LegL", upper, new Vector3(-0.8f, -0.9f, 0), true, a, b);
        Limb(n + "LegR", upper, new Vector3(0.8f, -0.9f, 0), true, a, b);
        return head;
    }

    static MeatBehaviour Limb(string n, Transform parent, Vector3 pos, bool leg, saunaman a, bilejabs b)
    {
        GameObject o = O(n, parent, pos);
        Rigidbody rb = o.AddComponent<Rigidbody>();
        rb.isKinematic = true;
        rb.useGravity = false;
        // Legs get a trigger sphere; the other limbs get a solid capsule of radius 0.3 and height
        // 0.6.
        if (leg)
        {
            SphereCollider sc = o.AddComponent<SphereCollider>();
            sc.radius = 0.3f;
            sc.isTrigger = true;
        }
        else
        {
            CapsuleCollider cc = o.AddComponent<CapsuleCollider>();
            cc.radius = 0.3f;
            cc.height = 0.6f;
        }
        Mr(o, Skin);
        MeatBehaviour m = C<MeatBehaviour>(o);
        m.myManA = a;
        m.myManB = b;
        m.myBloods = new[] { Ps(O(n + "Blood", o.transform, Vector3.zero), 0.5f) };
        // A kirves breaks a leg or cuts off any other limb; a luoti calls Kiroo.
        Act(o, leg ? (UnityAction)m.BreakLeg : m.CutOff, items.kirves);
        Act(o, m.Kiroo, items.luoti);
        return m;
    }

    static GameObject Bear(GameObject maggara)
    {
        GameObject b = new GameObject("Karhu");
        Rigidbody rb = b.AddComponent<Rigidbody>();
        rb.drag = 2;
        // Only X and Z rotation are frozen, so the bear can still turn around Y.
        rb.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
        Kit.Box(b, new Vector3(1.2f, 1.2f, 2));
        Mr(b, new Color(0.3f, 0.2f, 0.1f));
        BearManager bm = C<BearManager>(b);
        BearAnimation ba = C<BearAnimation>(b);
        // myI keeps the Interract; kirves, luoti and karhunKapala all call TakeHit.
        bm.myI = Act(b, bm.TakeHit, items.kirves, items.luoti, items.karhunKapala);
        bm.rayPoint = O("BearEye", b.transform, new Vector3(0, 0.4f, 1.1f)).transform;
        bm.rayMask = 1 << PL;
        bm.rayLenght = 15;
        bm.chaceDistance = 15;
        bm.attackDistrance = 2;
        bm.myHP = 20;
        bm.moveSpeed = 1;
        bm.rotationSpeed = 10;
        bm.moveChangeTime = 2;
        bm.maggara = maggara;
        GloweBehaviour[] paws = new GloweBehaviour[2];
        for (int i = 0; i < 2; i++)
        {
            // Each paw hangs on its own arm node, 0.5 to the side, and sits 1.3 ahead of it; index
            // 0 is the right paw and 1 the left.
            GameObject p = O(i == 0 ? "PawR" : "PawL", O(i == 0 ? "ArmR" : "ArmL", b.transform, new Vector3(i == 0 ? 0.5f : -0.5f, 0, 0)).transform, new Vector3(0, 0, 1.3f));
            BoxCollider c = Kit.Box(p, new Vector3(0.6f, 0.6f, 0.8f), true);
            // The paw box starts disabled; as a karhunKapala item with damage 5, it carries the
            // type that the player, bathers, tree and bear react to.
            c.enabled = false;
            Item pi = C<Item>(p);
            pi.myType = items.karhunKapala;
            pi.solidCol = pi.rayCol = c;
            pi.damage = 5;
            paws[i] = C<GloweBehaviour>(p);
            paws[i].hand = new GloweAnimation { anim = new Vector3(-60, 0, 0), startTime = 0.2f, endTime = 0.6f };
            paws[i].hitLenght = 1;
        }
        // The paws reference each other, and their parent arm nodes become hand1 and hand2 for
        // BearAnimation.
        paws[0].theOtherHand = paws[1];
        paws[1].theOtherHand = paws[0];
        bm.oikiaKasi = paws[0];
        bm.vasenKasi = paws[1];
        GameObject voice = O("BearVoice", b.transform, Vector3.zero);
        Src(voice, null, 0, false);
        bm.contA = C<ContinuousAudio>(voice);
        ba.feet1 = O("BearFoot1", b.transform, new Vector3(0.4f, -0.5f, 0.6f)).transform;
        ba.feet2 = O("BearFoot2", b.transform, new Vector3(-0.4f, -0.5f, -0.6f)).transform;
        ba.hand1 = paws[0].transform.parent;
        ba.hand2 = paws[1].transform.parent;
        ba.moveAmount = 0.2f;
        ba.moveSpeed = 2;
        ba.deadAnimDur = 1;
        GameObject hd = O("BearHead", b.transform, new Vector3(0, 0.5f, 1));
        GameObject bd = O("BearBody", b.transform, new Vector3(0, 0.2f, 0));
        ba.headMov = C<MoverDefault>(hd);
        ba.headMov.speed = new Vector3(0, 0.1f, 0);
        ba.headMov.isOn = true;
        ba.bodyMov = C<MoverDefault>(bd);
        ba.bodyMov.speed = new Vector3(0, 0.05f, 0);
        ba.bodyMov.isOn = true;
        // Two pose pairs, pos1/rot1 and pos2/rot2, one pair each for the head and the body.
        ba.pieces = new[] {
            new bearPiece { t = hd.transform, pos1 = new Vector3(0, 0.2f, 1), rot1 = new Vector3(30, 0, 0), pos2 = new Vector3(0, -0.3f, 1), rot2 = new Vector3(80, 0, 0) },
            new bearPiece { t = bd.transform, pos1 = new Vector3(0, 0, 0), rot1 = new Vector3(0, 0, 45), pos2 = new Vector3(0, -0.4f, 0), rot2 = new Vector3(0, 0, 90) } };
        return b;
    }

    static GameObject Makkara(string n, Vector3 pos)
    {
        BoxCollider s, h;
        GameObject o = Thing(n, pos, 0.3f, new Color(0.6f, 0.2f, 0.1f), out s, out h, false);
        // Thing makes its body kinematic; the makkara is switched back to a free physics body.
        o.GetComponent<Rigidbody>().isKinematic = false;
        MakkaraBehaviour mb = C<MakkaraBehaviour>(o);
        Itm(o, items.makkara, s, null, mb.OnBegin, mb.OnEnd);
        return o;
    }

    /// <summary>
    /// Every Thing is on the pickable layer P, starts kinematic and has a solid cube of the given
    /// size. When swing is true it also gets a disabled trigger box, 1.3 long and centred 0.35
    /// ahead, used as its hit area.
    /// </summary>
    static GameObject Thing(string n, Vector3 pos, float size, Color col, out BoxCollider solid, out BoxCollider hit, bool swing = true)
    {
        GameObject o = O(n, null, pos, P);
        Rigidbody rb = o.AddComponent<Rigidbody>();
        rb.isKinematic = true;
        rb.drag = 3;
        solid = Kit.Box(o, Vector3.one * size);
        hit = swing ? Kit.Box(o, new Vector3(0, 0, 0.35f), new Vector3(0.5f, 0.5f, 1.3f), true) : null;
        if (swing) hit.enabled = false;
        Mr(o, col);
        return o;
    }

    static Item Itm(GameObject o, items t, Collider solid, Collider hit, UnityAction begin, UnityAction end)
    {
        Item i = C<Item>(o);
        i.myType = t;
        // The solid box doubles as the ray collider; a null begin or end action is skipped.
        i.solidCol = i.rayCol = solid;
        i.hitCol = hit;
        if (begin != null) i.shootBeginEvent.AddListener(begin);
        if (end != null) i.shootEndEvent.AddListener(end);
        return i;
    }

    /// <summary>
    /// A pickable, kinematic, gravity-free log; burn goes into customValue[0].
    /// </summary>
    static Item LogBody(string n, Transform parent, Vector3 pos, float size, items t, float burn)
    {
        GameObject o = O(n, parent, pos, P);
        Rigidbody rb = o.AddComponent<Rigidbody>();
        rb.isKinematic = true;
        rb.useGravity = false;
        rb.mass = 2;
        rb.drag = 20;
        BoxCollider c = Kit.Box(o, Vector3.one * size);
        Mr(o, Wood);
        Item i = C<Item>(o);
        i.myType = t;
        i.solidCol = i.rayCol = c;
        i.customValue = new[] { burn };
        return i;
    }

    static void Link(Item i, MonoBehaviour main, UnityAction onInst, UnityAction deset)
    {
        LinkOfThings l = C<LinkOfThings>(i.gameObject);
        l.mainScript = main;
        l.onInstantiate.AddListener(onInst);
        i.killEvent.AddListener(deset);
    }

    /// <summary>
    /// Effect templates link their EffectThing through LinkOfThings and are returned as prefabs.
    /// </summary>
    static GameObject Eff(string n, float dur)
    {
        GameObject o = new GameObject(n);
        ParticleSystem ps = Ps(o, dur);
        ps.startSize = 0.1f;
        LinkOfThings l = C<LinkOfThings>(o);
        EffectThing e = C<EffectThing>(o);
        l.mainScript = e;
        l.onInstantiate.AddListener(e.OnInstantiate);
        return Kit.Prefab(o);
    }

    /// <summary>
    /// Only the duration and the item's rotation and movement vary; the hand poses are the same for
    /// every item.
    /// </summary>
    static HandAnim Anim(float dur, Vector3 itemRot, Vector3 itemMove)
    {
        return new HandAnim
        {
            duration = dur,
            rightHandMovement = new HandState { rotation = new Vector3(-90, 0, 0) },
            leftHandMovement = new HandState { rotation = new Vector3(-30, 0, 0) },
            itemMovement = new HandState { rotation = itemRot, position = itemMove },
            rightHandState = new HandState { position = new Vector3(0.35f, -0.35f, 0.45f) },
            leftHandState = new HandState { position = new Vector3(-0.35f, -0.35f, 0.45f) },
            itemState = new HandState { position = new Vector3(0.3f, -0.3f, 0.4f) }
        };
    }

    /// <summary>
    /// Each node is the parent of the next, all on the player layer: "RightHand" gives RightHandX
    /// &gt; RightHandY &gt; RightHandZ &gt; RightHandRot.
    /// </summary>
    static Transform[] Chain(string n, Transform parent)
    {
        Transform[] t = new Transform[4];
        string[] s = { "X", "Y", "Z", "Rot" };
        for (int i = 0; i < 4; i++) t[i] = O(n + s[i], i == 0 ? parent : t[i - 1], Vector3.zero, PL).transform;
        return t;
    }

    static FadeText Fader(Text t)
    {
        FadeText f = C<FadeText>(t.gameObject);
        // HUD faders use dir -1 and useCount 0, unlike the menu fades, which use useCount 1.
        f.dir = -1;
        f.useCount = 0;
        return f;
    }

    static AudioSource Src(GameObject o, string clip, float len, bool loop)
    {
        AudioSource a = o.AddComponent<AudioSource>();
        // A null name gives a source without a clip; no source made here plays on awake.
        a.clip = clip == null ? null : Kit.Clip(clip, len);
        a.loop = loop;
        a.playOnAwake = false;
        return a;
    }

    static ParticleSystem Ps(GameObject o, float dur)
    {
        ParticleSystem p = o.AddComponent<ParticleSystem>();
        p.duration = dur;
        return p;
    }

    static MeshRenderer Mr(GameObject o, Color c)
    {
        MeshRenderer m = o.AddComponent<MeshRenderer>();
        // Each renderer gets its own new Material in the given colour.
        m.material = new Material { color = c };
        return m;
    }

    static UnityEvent Ev(UnityAction a)
    {
        UnityEvent e = new UnityEvent();
        e.AddListener(a);
        return e;
    }

    /// <summary>
    /// Appends one interAction to the object's Interract, creating the Interract when it is
    /// missing, and returns it; repeated calls on one object add up, as on the crate. Copying
    /// actions works on the first call because C replaced the null array with an empty one.
    /// </summary>
    static Interract Act(GameObject o, UnityAction a, params items[] t)
    {
        Interract i = o.GetComponent<Interract>() ?? C<Interract>(o);
        List<interAction> l = new List<interAction>(i.actions);
        l.Add(new interAction { actables = t, action = Ev(a) });
        i.actions = l.ToArray();
        return i;
    }

    static GameObject O(string n, Transform parent, Vector3 pos, int layer = 0)
    {
        GameObject o = Kit.Obj(n, parent, pos);
        // Layer defaults to 0 for objects that need none of the special masks.
        o.layer = layer;
        return o;
    }

    /// <summary>
    /// Adds the component, then gives each public instance field that is still null a value: a new
    /// instance for UnityEvent types, an empty array for arrays. Other null fields stay null. This
    /// is what lets Itm, Link and Act add listeners and append actions without creating them first.
    /// </summary>
    static T C<T>(GameObject o) where T : Component
    {
        T c = o.AddComponent<T>();
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (f.GetValue(c) == null)
            {
                if (typeof(UnityEventBase).IsAssignableFrom(f.FieldType)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            }
        return c;
    }
}
