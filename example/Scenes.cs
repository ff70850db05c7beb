// The scenes in build order, built in code from the game's components with the data a scene holds.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds every scene in code. RegisterAll gives EngineLoop one builder per scene name, and each
/// builder makes GameObjects with the game's components, sets the values a scene file would carry
/// and then calls Fill, which gives the remaining unset public engine-type fields blank objects.
/// Common makes the cross-scene singletons the first time they are missing. Game(line) assembles a
/// round: the route, a pool of track blocks made by Block and StationBlock for WayController,
/// player trains from TrainPrefab, spawners, the HUD, and the scenery and oncoming-train triggers.
/// Block and Game share the pooled counter, which Game resets, so the blocks of each round are laid
/// out afresh.
/// </summary>
public static class Scenes
{
    static readonly string[] Sounds = { "cashier", "coins", "doorclose", "indicators", "metroarrive", "metrostart2", "speed_ticket", "startengine", "train_pneumo", "train_stop", "tumbler", "click" };
    /// <summary>
    /// Stations per line, indexed by line number 0 to 3 and handed to WayController as LenghtLine.
    /// </summary>
    static readonly int[] LineStations = { 12, 3, 3, 4 };
    // The finish: the station model WayController lays as a line's last station (station n on model n
    // for 0 and 2, on model 1 otherwise), so model 1 on lines 0 and 3 (which also serves their middle
    // stations) and model 2 on lines 1 and 2.
    static readonly int[] FinishModel = { 1, 2, 2, 1 };
    /// <summary>
    /// Counts the blocks made since the last Game started. Each block sits 300 units further along
    /// x in the pool, so no two overlap.
    /// </summary>
    static int pooled;

    public static void RegisterAll()
    {
        EngineLoop.RegisterScene("loading", Loading);
        EngineLoop.RegisterScene("menu", Menu);
        EngineLoop.RegisterScene("depo", Depo);
        // Copying i into line gives each lambda its own value. Capturing i directly would make all
        // four builders see 4, the value i has after the loop.
        for (int i = 0; i < 4; i++) { int line = i; EngineLoop.RegisterScene("game" + i, () => Game(line)); }
        EngineLoop.RegisterScene("ball", Ball);
    }

    /// <summary>
    /// The parent is set with worldPositionStays false, so x, y and z are local to it; without a
    /// parent they are world coordinates.
    /// </summary>
    static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        if (parent) g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) where T : Component
    {
        return Go(name, parent, x, y, z).AddComponent<T>();
    }

    static T On<T>(Component c) where T : Component { return c.gameObject.AddComponent<T>(); }

    /// <summary>
    /// An existing collider is reused rather than a second one added. cy lifts the box's centre, so
    /// a box 4 high with cy 2 spans y 0 to 4.
    /// </summary>
    static Collider Box(Component c, float sx, float sy, float sz, bool trigger, float cy = 0)
    {
        var b = c.GetComponent<Collider>() ?? On<Collider>(c);
        b.size = new Vector3(sx, sy, sz); b.center = new Vector3(0, cy, 0); b.isTrigger = trigger;
        return b;
    }

    /// <summary>
    /// n separate empty materials, one for each renderer slot.
    /// </summary>
    static Material[] Mats(int n) { return Enumerable.Range(0, n).Select(i => new Material()).ToArray(); }

    // As a scene would: each unset public field of an engine or NGUI type gets a blank object under the
    // component (arrays four of them, or their set length), unset lists start empty. The game's own classes,
    // colliders and rigidbodies are left to the scene code.
    public static T Fill<T>(T c) where T : Component
    {
        // Walks from the component's own type up its base types and stops at the first engine
        // type, so only fields the game's classes declare are filled.
        var stubs = typeof(GameObject).Assembly;
        for (var t = c.GetType(); t.Assembly != stubs; t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                Type ft = f.FieldType, et = ft.GetElementType();
                object v = f.GetValue(c);
                // Fields hidden from the inspector are left alone, since a scene would not set
                // them.
                if (f.IsDefined(typeof(HideInInspector))) continue;
                if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                {
                    // A null list becomes empty; a list that is already set keeps its contents.
                    if (v == null) f.SetValue(c, Activator.CreateInstance(ft));
                }
                else if (ft.IsArray && Blankable(et))
                {
                    // An existing array keeps its length and only its null slots are filled, while
                    // a null array becomes four slots. Slots are named after the field plus their
                    // index, so field f gives f0 to f3.
                    var a = (Array)v ?? Array.CreateInstance(et, 4);
                    for (int i = 0; i < a.Length; i++) if (a.GetValue(i) == null) a.SetValue(Blank(et, f.Name + i, c), i);
                    f.SetValue(c, a);
                }
                else if (v == null && Blankable(ft)) f.SetValue(c, Blank(ft, f.Name, c));
            }
        return c;
    }

    static bool Blankable(Type t)
    {
        // Only concrete engine object types qualify. Colliders, rigidbodies and text assets are
        // left out because the scene code adds those itself.
        return t.Assembly == typeof(GameObject).Assembly && typeof(Object).IsAssignableFrom(t) && !t.IsAbstract
            && t != typeof(Collider) && t != typeof(Rigidbody) && t != typeof(TextAsset);
    }

    static object Blank(Type t, string name, Component owner)
    {
        // Textures get a fixed 4×4 size.
        if (t == typeof(Texture2D)) return new Texture2D(4, 4) { name = name };
        // Assets that are not components, such as materials or clips, are created directly and do
        // not sit in the hierarchy.
        if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t))
        {
            var o = (Object)Activator.CreateInstance(t);
            o.name = name;
            return o;
        }
        // A GameObject, Transform or component field gets its own child object under the owner,
        // named after the field.
        var g = Go(name, owner.transform);
        if (t == typeof(GameObject)) return g;
        if (t == typeof(Transform)) return g.transform;
        // A TweenAlpha's object gets a UIWidget before the tween itself is added.
        if (t == typeof(TweenAlpha)) g.AddComponent<UIWidget>();
        var c = g.AddComponent(t);
        // Blank tweens start disabled, so nothing plays until game code enables one.
        if (c is UITweener tw) tw.enabled = false;
        // Blank renderers get five separate materials, so code can index up to five slots.
        if (c is Renderer r) r.sharedMaterials = Mats(5);
        return c;
    }

    // The objects kept across scenes, made by the first scene that runs without them.
    static void Common()
    {
        // Each singleton is checked through its static Instance, so loading a scene again does not
        // make a second copy.
        if (!SoundPlayer.Instance)
        {
            var sp = Add<SoundPlayer>("SoundPlayer");
            sp.source = On<AudioSource>(sp);
            sp.clips = Sounds.Select(n => new AudioClip { name = n }).ToArray();
        }
        if (!MusicPlayer.Instance) Add<AudioSource>("Music", Add<MusicPlayer>("MusicPlayer").transform);
        if (!MenuMusic.Instance) Add<AudioSource>("Music", Add<MenuMusic>("MenuMusic").transform);
        if (!DDDStoreManager.Instance)
        {
            var store = Add<DDDStoreManager>("Store");
            // Nonconsumable and consumable prices are the strings the store reports.
            store.nonconsumables[0].price = "$1.99";
            store.nonconsumables[1].price = "$2.99";
            for (int i = 0; i < 3; i++) store.consumables[i].price = new[] { "$0.99", "$2.99", "$4.99" }[i];
        }
        if (!InAppSubway.Instance) Add<InAppSubway>("InApp");
    }

    static void Loading()
    {
        Common();
        Add<CustomLevelLoader>("LevelLoader");
        // Fill makes the bar's image, whose fill is then set to zero so the bar starts empty.
        Fill(Add<LoadProgressBar>("ProgressBar")).loadIm.fillAmount = 0;
        Fill(Add<LoaderNoInternet>("NoInternet"));
        Fill(Add<HelperAlarm>("HelperAlarm"));
    }

    static void Menu()
    {
        Common();
        Fill(Add<HelperAlarm>("HelperAlarm"));
        Fill(Add<CrossNoConnect>("CrossNoConnect"));
        Add<StopForceMusic>("StopForceMusic");
        // Level i needs 50·i·(i+1) for i from 1 to 60: 100, 300, 600 and so on, up to 183000.
        Add<UtilSkill>("UtilSkill").lvlCur = Enumerable.Range(1, 60).Select(i => 50 * i * (i + 1)).ToArray();
        Fill(Add<StatisticPlayer>("StatisticPlayer"));
        var shop = Add<ShopSubway>("ShopSubway");
        // Four prices in each currency, the first free.
        shop.pricesSilver = new[] { 0, 500, 1500, 3000 };
        shop.pricesGold = new[] { 0, 50, 150, 300 };
        shop.Pack1 = 100; shop.Pack2 = 300; shop.Pack3 = 700;
        // The currency texts are set before Fill so that Fill leaves them as they are.
        shop.SilverUI = new[] { Add<Text>("Silver", shop.transform) };
        shop.GoldUI = new[] { Add<Text>("Gold", shop.transform) };
        Fill(shop);
        var skin = Add<ChangeSkinTrain>("ChangeSkinTrain");
        // Sixteen textures named train{i/4}_colour{i%4}; for example, i = 6 gives train1_colour2.
        skin.mVagonTexture = Enumerable.Range(0, 16).Select(i => new Texture2D(512, 512) { name = "train" + i / 4 + "_colour" + i % 4 }).ToArray();
        // For i = 6 the colour is r 180, g 160, b 240. For i = 7 the blue is 280 mod 255, which is
        // 25.
        skin.AllColors = Enumerable.Range(0, 16).Select(i => new Color32((byte)(60 * (i % 4) + 60), (byte)(200 - 40 * (i / 4)), (byte)(40 * i % 255), 255)).ToArray();
        skin.MainVagon = new Renderer[4];
        Fill(skin);
        var scores = Fill(Add<MenuScores>("MenuScores"));
        Fill(Add<LinesData>("LinesData"));
        Fill(Add<InfoTrainsData>("InfoTrainsData"));
        var cuts = Add<CutScenesMenu>("CutScenesMenu");
        // Each cut scene item is filled before it goes into the array, so its cameras exist for
        // the line below.
        cuts.cameraItems = Enumerable.Range(0, 4).Select(i => Fill(Add<CutSceneItem>("CutScene" + i, cuts.transform))).ToArray();
        foreach (var cam in cuts.cameraItems.SelectMany(c => c.listCameras)) cam.enabled = false; // off until a cut scene runs
        cuts.MainCam = Add<Camera>("MainCam").gameObject;
        Fill(cuts);
        var front = Add<FrontCamera>("FrontCamera");
        // The front camera gets a disabled position tween and starts inactive, with the main
        // camera shared with the cut scenes.
        front.FrontCam = Add<Camera>("FrontCam", front.transform).gameObject;
        front.FrontCam.AddComponent<TweenPosition>().enabled = false;
        front.FrontCam.SetActive(false);
        front.MainCam = cuts.MainCam;
        // In front of each of the four trains standing side by side in the hall.
        front.frontCamPos = Enumerable.Range(0, 4).Select(i => Go("FrontCamPos" + i, front.transform, 6 * i, 2, 9).transform).ToArray();
        Fill(front);
        var menu = Add<MenuController>("MenuController");
        menu.scoresController = scores;
        menu.CutSceneScript = cuts;
        menu.gpB = Fill(Add<GirlPlayButtonControl>("Girl"));
        // The maps container carries a widget with a disabled alpha tween, and the settings panel
        // starts hidden.
        menu.MapsContainer = Add<UIWidget>("MapsContainer", menu.transform).gameObject;
        menu.MapsContainer.AddComponent<TweenAlpha>().enabled = false;
        menu.SettingsPanel = Go("SettingsPanel", menu.transform);
        menu.SettingsPanel.SetActive(false);
        Fill(menu);
        Fill(Add<TrainStatistic>("TrainStatistic"));
        Fill(Add<MGC>("MGC"));
        Add<PlayButton>("PlayButton");
        Fill(Add<LocalizatorMenu>("LocalizatorMenu"));
        Fill(Add<timerContent>("RewardTimer"));
        Fill(Add<DailyContract>("DailyContract"));
        Fill(Add<RepairManager>("RepairManager"));
        Fill(Add<ShopBeijing>("ShopBeijing"));
        Fill(Add<HPRemove>("HPRemove"));
        // Two localised labels, given the keys they look up.
        On<TextLoc>(Add<Text>("ViewLabel")).key = "view_noun";
        Add<LocalizedUILabel>("PlayLabel").key = "start";
        Fill(Add<StatMenuLoader>("StatMenuLoader"));
        Add<Cheat>("Cheat");
    }

    static void Depo()
    {
        Common();
        var depo = Add<DepoController>("Depo");
        depo.trainPrices = new[] { 0, 400, 1200 };
        depo.levelPrices = new[] { 0, 300, 900 };
        // Three preview trains with capacities 30, 40 and 50. Passing no route makes TrainPrefab
        // give them the older controller.
        depo.trainPrefabs = Enumerable.Range(0, 3).Select(i => TrainPrefab("DepoTrain" + i, 30 + 10 * i, null, null)).ToList();
        Fill(depo);
        // The interface sits on the controller's own object, with its buy button and money label
        // made before Fill.
        var ui = On<DepoInterface>(depo);
        ui.buyButton = Go("BuyButton", depo.transform);
        Add<LocalizedUILabel>("PriceLabel", ui.buyButton.transform).key = "buy";
        ui.money = Go("Money", depo.transform);
        Add<UILabel>("MoneyLabel", ui.money.transform);
        Fill(ui);
    }

    // The Standard Assets sample: a ball rolled by the input, seen by the main camera behind it.
    static void Ball()
    {
        // The camera is placed 3 up and 6 behind the origin. The MainCamera tag lets Camera.main
        // find it.
        var cam = Add<Camera>("Camera", null, 0, 3, -6);
        cam.gameObject.tag = "MainCamera";
        var ball = Add<Rigidbody>("Ball", null, 0, 0.5f, 0);
        // Aims the camera at the ball's start point.
        cam.transform.LookAt(ball.transform);
        On<Ball>(ball);
        On<BallUserControl>(ball);
    }

    // A train as its prefab holds it: body, passenger holder (targets and trigger), doors and exit nodes
    // on both sides, cab camera and lights. In the game it drives along the route; in the depot
    // (route null) it is a preview model with the older controller.
    static Train TrainPrefab(string name, int capacity, RouteController route, Transform routeTarget)
    {
        var g = EngineLoop.MakePrefab(Go(name));
        var train = g.AddComponent<Train>();
        // Only a train built with a route is both the player and the main train.
        train.isPlayer = train.mainTrain = route != null;
        train.vagonCapacity = capacity;
        On<Rigidbody>(train).isKinematic = true;
        // The body collider is 3×4×20, lifted 2 so its bottom sits at the train's origin.
        Box(train, 3, 4, 20, false, 2);
        Add<MeshRenderer>("Body", g.transform).sharedMaterials = Mats(2);
        var holder = Add<TrainPassangersHolder>("Holder", g.transform);
        holder.capacity = capacity;
        // Three seat targets at z −5, 0 and 5 along the car.
        holder.targets = new[] { -5, 0, 5 }.Select(z => Go("Seat", holder.transform, 0, 0, z).transform).ToList();
        // The holder's trigger, 3×3×18, sits just inside the body's box.
        Box(holder, 3, 3, 18, true, 1.5f);
        On<TargetChangerMain>(holder);
        Fill(holder);
        // Doors at x ±1.6, two on each side at z −5 and 5.
        train.leftDoors = new[] { Door(g, -1.6f, -5), Door(g, -1.6f, 5) };
        train.rightDoors = new[] { Door(g, 1.6f, -5), Door(g, 1.6f, 5) };
        // Exits 0 and 1 are on the left (x −2.5) and 2 and 3 on the right, each pair at z −5 and
        // 5.
        for (int i = 0; i < 4; i++) Add<ExitNode>("Exit" + i, g.transform, i < 2 ? -2.5f : 2.5f, 0, i % 2 == 0 ? -5 : 5).left = i < 2;
        var lights = Add<TrainLights>("Lights", g.transform);
        lights.lights = new List<Light> { On<Light>(lights) };
        Fill(lights);
        var controls = g.AddComponent<TrainUserControls>();
        controls.camInside = Add<Camera>("CabCamera", g.transform, 0, 2.5f, 9);
        // Unity's bool conversion on the route picks the driving setup; a null route takes the
        // depot branch.
        if (route)
        {
            var engine = g.AddComponent<TrainEngineRelease>();
            engine.follower = route;
            engine.target = routeTarget;
            engine.acceleration = 1;
            controls.tc = engine;
            g.AddComponent<TrainPassangerMood>();
            Fill(g.AddComponent<TrainSound>());
            // The people counter is pointed at the same holder and filled afterwards.
            On<PeopleInTrain>(holder).holderController = holder;
            Fill(holder.GetComponent<PeopleInTrain>());
        }
        else
        {
            // The preview train follows a route controller on its own object.
            g.AddComponent<TrainController>().follower = g.AddComponent<RouteController>();
        }
        Fill(controls);
        return train;
    }

    static Doors Door(GameObject train, float x, float z)
    {
        var d = Add<Doors>("Doors", train.transform, x, 1, z);
        // The door axis runs along the train, with the two leaves 0.7 either side of its centre.
        d.axis = new Vector3(0, 0, 0.7f);
        d.left = Go("Left", d.transform, 0, 0, -0.7f).transform;
        d.right = Go("Right", d.transform, 0, 0, 0.7f).transform;
        return d;
    }

    // The point s metres along a block that turns yaw degrees over its length.
    static Vector3 Arc(float s, float length, float yaw)
    {
        // A block with no yaw is straight, so s is simply the distance along z.
        if (yaw == 0) return new Vector3(0, 0, s);
        // The radius is the length over yaw in radians, and a is the angle after s metres. For
        // length 50 and yaw 15°, r ≈ 191, and s = 50 gives about (6.5, 0, 49.4); a negative yaw
        // makes r negative and the curve bends to −x.
        float r = length / (yaw * Mathf.Deg2Rad), a = s / r;
        return new Vector3(r * (1 - Mathf.Cos(a)), 0, r * Mathf.Sin(a));
    }

    // A track block waiting in the pool: its ends, waypoints (the last one arms its recycling) and model.
    static TileBlock Block(Transform pool, string name, TileBlock.TypeBlock type, float length, float yaw, Transform player, params float[] points)
    {
        // Places the block in the pool at x = 300 × its index, then advances the counter.
        var b = Add<TileBlock>(name, pool, 300 * pooled++, 0, 0);
        b.ItemType = type;
        b.player = player;
        b.StartPos = Go("Start", b.transform).transform;
        b.EndPos = Go("End", b.transform).transform;
        // The end marker sits at the arc's end and is turned by the full yaw, so the next block
        // joins on in the new heading.
        b.EndPos.localPosition = Arc(length, length, yaw);
        b.EndPos.localRotation = Quaternion.Euler(0, yaw, 0);
        b.Model = Add<MeshRenderer>("Model", b.transform).gameObject;
        foreach (var s in points)
        {
            var w = Add<itemWay>("Point" + s, b.transform);
            w.transform.localPosition = Arc(s, length, yaw);
            w.tb = b;
            // Waypoints are added in the order given, which is their order along the block.
            b.WayPoints.Add(w.transform);
        }
        // Only the last waypoint arms recycling. Every call passes at least one point, which Last
        // needs.
        b.WayPoints.Last().GetComponent<itemWay>().Last = true;
        // Fill runs after the hand-set fields, so it only fills what is still unset, such as the
        // respawn point.
        return Fill(b);
    }

    // A station block: the train stops at its middle, passengers wait on the left platform; on the
    // finish model its enter trigger is marked finish.
    static TileBlock StationBlock(Transform pool, int i, Transform player, PassangerController passenger, bool finish)
    {
        // Station blocks are 100 long and straight, with waypoints at 20, 60 and 100.
        var b = Block(pool, "Station" + i, TileBlock.TypeBlock.Station, 100, 0, player, 20, 60, 100);
        // The waypoint at z 60 is the one that stops the train on its own.
        b.WayPoints[1].GetComponent<itemWay>().AutoStop = true;
        // The respawn point was made blank by Block's Fill and is moved here to z 52, level with
        // the platform and the doors trigger.
        b.RespPoint.localPosition = new Vector3(0, 0, 52);
        var st = On<Station>(b);
        st.leftDoors = true;
        st.stationCamera = Add<Camera>("StationCamera", b.transform, -8, 3, 40);
        st.stationCamera.gameObject.SetActive(false);
        // Passengers' two ways out lie at x −9, on the left beside the platform.
        st.spawnPoints = new[] { Go("Way out", b.transform, -9, 0, 35).transform, Go("Way out", b.transform, -9, 0, 70).transform };
        var spawner = Add<PassangerSpawner>("Platform", b.transform, -5, 0, 52);
        // The platform's collider is 3×1×20 and is kept as the spawner's area.
        spawner.col = Box(spawner, 3, 1, 20, false, 0.5f);
        // Two platforms' worth (40) reach the 30 a round from the menu needs; 20 fit the smallest train (30).
        spawner.NumPeoples = 20;
        spawner.passangerPrefabs = new[] { passenger };
        var enter = Add<StationEnter>("EnterTrigger", b.transform, 0, 0, 2);
        var exit = Add<StationEnter>("ExitTrigger", b.transform, 0, 0, 98);
        // The chained assignment sets four flags at once: enter on the first trigger, isParent on
        // both triggers, and generateColor on the exit.
        enter.enter = enter.isParent = exit.isParent = exit.generateColor = true;
        enter.finish = finish;
        var doors = Add<OpenDoorStations>("DoorsTrigger", b.transform, 0, 0, 52);
        // The doors trigger is 40 long around z 52, covering z 32 to 72 of the block.
        Box(enter, 4, 4, 4, true, 2); Box(exit, 4, 4, 4, true, 2); Box(doors, 4, 4, 40, true, 2);
        b.TriggersStation = new[] { enter.gameObject, exit.gameObject, doors.gameObject };
        return b;
    }

    static void Game(int line)
    {
        Common();
        // Resets the pool index so this round's blocks start again at x 0.
        pooled = 0;
        var root = Go("Root").transform;
        // The train's nose point is the player reference for every block, for the route's pivot
        // and for the spawners.
        var nose = Go("PlayerPoint", null, 0, 1, 30).transform;
        var route = Add<RouteController>("Route");
        route.PivotTrain = nose;
        route.target = Go("RouteTarget", null, 0, 0, 40).transform;
        // Two start points at z 40 and 50; the second is where WayController lays the first block.
        foreach (var z in new[] { 40, 50 }) route.CurrentPoints.Add(Add<itemWay>("StartPoint", root, 0, 0, z).transform);
        route.currentPoint = route.CurrentPoints[0];
        Box(Add<LightsTrain>("LightsOn", root, 0, 0, 45), 4, 4, 2, true, 2);

        var resp = Add<RespawnController>("Respawn");
        var way = Add<WayController>("Way");
        way.RootTransform = root;
        // The pool sits 1000 below the route, out of the way until WayController takes blocks from
        // it.
        way.ListTransform = Go("Pool", null, 0, -1000, 0).transform;
        way.LastBlock = route.CurrentPoints[1];
        way.EndBuild = resp.EndBuild = Go("EndBuild").transform;
        // The chained assignment sets tunnel, start, linear and station lengths all to 3.
        way.LenghtTunnel = way.StartBlocks = way.LenghtLinear = way.LenghtStations = 3;
        way.LenghtLine = LineStations[line];
        // Six straight tunnel blocks, 50 long, with waypoints at 25 and 50.
        for (int i = 0; i < 6; i++) way.frontTunnel.Add(Block(way.ListTransform, "Tunnel" + i, TileBlock.TypeBlock.Linear, 50, 0, nose, 25, 50));
        foreach (var yaw in new[] { -15f, 15f })
        {
            var turn = Block(way.ListTransform, "Turn" + yaw, TileBlock.TypeBlock.Turn, 50, yaw, nose, 25, 50);
            var limiter = On<TrainPassangerMoodSpeedLimiter>(turn);
            limiter.speedLimit = 60;
            // The limiter's 40-long trigger is centred at z 25, the turn's middle, replacing the
            // centre Box set.
            Box(limiter, 4, 4, 40, true, 2).center = new Vector3(0, 2, 25);
            way.turnTunnel.Add(turn);
        }
        // One passenger prefab shared by all stations, with a 0.5×1.8×0.5 collider and an agent
        // speed of 3.
        var passenger = EngineLoop.MakePrefab(Go("Passenger")).AddComponent<PassangerController>();
        Box(passenger, 0.5f, 1.8f, 0.5f, false, 0.9f);
        On<NavMeshAgent>(passenger).speed = 3;
        for (int i = 0; i < 3; i++) way.StationBlock.Add(StationBlock(way.ListTransform, i, nose, passenger, i == FinishModel[line]));

        // Four player trains with capacities 30, 40, 50 and 60, all driving the same route toward
        // its target.
        var trains = Enumerable.Range(0, 4).Select(i => TrainPrefab("Train" + i, 30 + 10 * i, route, route.target)).ToList();
        var spawns = Add<TrainSpawnManager>("TrainSpawnManager");
        spawns.NumRouteLevel = line;
        spawns.mainPrefab = trains;
        // All three spawners stand at z 20 and spawn at their own position.
        spawns.spawners = Enumerable.Range(0, 3).Select(i =>
        {
            var s = Add<TrainSpawner>("Spawner" + i, null, 0, 0, 20);
            s.RootGame = root; s.PlayerPoint = nose; s.spawnPoint = s.transform;
            return Fill(s);
        }).ToList();
        var skins = Add<SkinLoader>("SkinLoader");
        // The Body renderers of the four trains, in train order.
        skins.ChangeSkinTrain = trains.Select(t => t.transform.Find("Body").GetComponent<Renderer>()).ToArray();
        skins.train3 = skins.ChangeSkinTrain[2];
        var depot = Add<DepoDestroyer>("Depot");
        depot.distanceDestroy = 300;
        Add<TTriggerManager>("TTriggerManager");

        var hud = Go("HUD");
        var gc = Add<GameController>("GameController");
        gc.maxTickets = 10;
        gc.passangersTransferedToWin = new[] { 10, 15, 20, 25 };
        gc.passangersCountLabel = Add<UILabel>("Passengers", hud.transform);
        gc.Handle = Go("Handle");
        // The handle's slider is what the host's "slide Handle" command moves, and UISpeedLeveler
        // reads from it.
        gc.Handle.AddComponent<UISpeedLeveler>().slider = gc.Handle.AddComponent<Slider>();
        gc.UI = new[] { hud };
        Fill(gc);
        Add<NGameMenu>("NGameMenu");
        Fill(Add<UICoinCounter>("UICoinCounter"));
        Fill(Add<DoorsController>("DoorsController"));
        var limits = Add<TrainSpeedControlManager>("TrainSpeedControlManager");
        limits.overSpeedFirstTimeDelay = 3; limits.overSpeedDelay = 5; limits.recomendationSpeed = 5;
        Fill(On<SoundManager>(Add<AudioSource>("SoundManager")));
        Fill(Add<Informator>("Informator"));
        Fill(Add<DoorsSound>("DoorsSound"));
        Fill(Add<ChangeTexture>("ChangeTexture"));
        Fill(Add<ChangeTextureStations>("ChangeTextureStations"));
        var mainCam = Add<Camera>("MainCam");
        var cut = Add<StartCutScene>("StartCutScene");
        cut.MainCam = mainCam.gameObject;
        Fill(cut);
        Fill(Add<Tumbler>("Tumbler"));
        Fill(Add<EndGameNextButton>("EndGameNextButton"));
        Fill(Add<UITweenHelper>("UITweenHelper"));
        Add<HelpSpeedUI>("HelpSpeedUI");
        Fill(Add<VoiceManager>("VoiceManager"));
        Add<WarningManager>("WarningManager").label = Add<UILabel>("Warning");
        Fill(Add<Tutorial>("Tutorial"));
        var doors = Add<UIDoorsButton>("DoorsUI", hud.transform);
        doors.button = Go("DoorsButton", doors.transform);
        // Clicking DoorsButton, as the host's click command does, runs OnClick on the doors UI
        // through the event delegate.
        doors.button.AddComponent<UIButton>().onClick.Add(new EventDelegate(doors, "OnClick"));
        On<Speedometer>(Add<TextMesh>("Speedometer"));
        Fill(Add<CabineInteractive>("Cabin"));
        // warningSpeed exists once Fill has made it blank, and is then renamed.
        Fill(Add<SignsVizualizer>("Signs", hud.transform)).warningSpeed.name = "SpeedLimit";
        Fill(On<Timer>(Add<UILabel>("Timer")));
        On<TimerItem>(Add<TextMesh>("Clock"));
        Fill(Add<ChooseWindow>("ChooseWindow"));
        Fill(Add<WinLooseSounds>("WinLooseSounds"));
        Fill(Add<NGameMenuStateShower>("PauseMenu")).showOnlyOn = NGameMenu.NGameMenuState.Pause;
        On<SoundMute>(Add<AudioSource>("Ambience"));
        Add<StopForceMusicGame>("StopForceMusicGame");
        Fill(Add<BannerManual>("AdButton", hud.transform));
        // The camera button is given the name of the method it should call.
        On<CameraButtonGUIButtonAutoAssigner>(Add<UIButton>("CameraButton", hud.transform)).methodName = "CamButtonClick";
        On<CameraSwitch>(Add<UIButton>("ChangeCamButton", hud.transform));
        // The semaphore stands at x 2.5 beside the track, level with the siding z of 98.
        Fill(Add<Semaphore>("Semaphore", null, 2.5f, 0, 98));
        Fill(Add<Minimap>("Minimap"));
        var orbit = Fill(Add<TCamera>("OrbitCamera"));
        // The orbit camera covers the whole screen.
        orbit.mRect = new Rect(0, 0, 1, 1); orbit.sense = 180;
        // Watches the nose from the left side of the track.
        Fill(Add<LookAtEr>("LookAt", null, -4, 2.5f, 60)).target = nose;
        Scenery(root, depot.transform, spawns.spawners);
        // The oncoming train belongs to spawner 1 alone.
        EventRoute(route, spawns.spawners[1], hud);
        Fill(Add<BlackScreenController>("BlackScreen"));
        // The stop-point curve rises from 0.2 at the start to 1.
        Fill(Add<StationStopPointVizualizer>("StopPoint")).curve = new AnimationCurve(new Keyframe(0, 0.2f), new Keyframe(1, 1));
        Add<Cheat>("Cheat");
    }

    // A route trigger (TTrigger) across the track at z whose onEnter makes the call.
    static TTrigger RouteTrigger(string name, float z, float length, UnityEngine.Events.UnityAction call)
    {
        var t = Add<TTrigger>(name, null, 0, 0, z);
        // Every route trigger is 4 wide and 4 high, lifted 2, and spans length along z around its
        // centre.
        Box(t, 4, 4, length, true, 2);
        t.onEnter.AddListener(call);
        return t;
    }

    // The hand-laid start: the depot yard (the train stands in daylight there, so its trigger sets the
    // day sky at the spawn), its buffer stop behind the train and the departure sound; the tunnel portal
    // (night sky); a lit stretch, the brakes' sound before the first station, the lamps, the worker in
    // the yard. The start and the first two stretches are laid straight (z 30..550), so fixed points hold.
    static void Scenery(Transform root, Transform depot, List<TrainSpawner> spawners)
    {
        var sky = Fill(Add<SkyBoxSetter>("Sky"));
        // The day trigger covers z 10 to 30, which contains the spawn at z 20. The night trigger
        // is a thin one at z 50.
        var day = RouteTrigger("DayTrigger", 20, 20, sky.BeginDay);
        var night = RouteTrigger("NightTrigger", 50, 2, sky.BeginNight);
        // Both sky triggers go to every spawner.
        foreach (var s in spawners) s.triggers.AddRange(new[] { day, night });
        // The depot object sits at the origin, so these z values are world positions too.
        Box(Add<EndLevelTrain>("BufferStop", depot, 0, 0, 6), 4, 4, 2, true, 2);
        // Only the departure sound is flagged as a start sound.
        Box(Add<EventSound>("DepartSound", depot, 0, 0, 36), 4, 4, 2, true, 2).GetComponent<EventSound>().isStart = true;
        Box(Add<EventSound>("BrakeSound", root, 0, 0, 190), 4, 4, 2, true, 2);
        Box(Add<LightZone>("LightZone", root, 0, 0, 125), 4, 4, 10, true, 2);
        var lamps = Add<RandomActivator>("RandomActivator");
        // Thirty lamps, 5 apart from z 0 to 145, on the left and all switched off at first.
        lamps.Items = Enumerable.Range(0, 30).Select(i => Go("Lamp" + i, lamps.transform, -2.2f, 3.5f, 5 * i)).ToArray();
        foreach (var l in lamps.Items) l.SetActive(false);
        var worker = Add<WorkerController>("Worker", depot, -10, 0, 15);
        // Four walk points at x ±5 and z ±6 around the worker.
        worker.points = new[] { -5f, 5f }.SelectMany(x => new[] { -6f, 6f }.Select(z => Go("WorkerPoint", worker.transform, x, 0, z).transform)).ToArray();
        Fill(worker);
    }

    // The oncoming train on the depot's second route (spawner 1; its triggers are the only ones enabled
    // there, so the menu's rounds on spawner 0 never meet it): past the start the semaphore shows stop and
    // the train comes on at 15 m/s from z 170; it leaves our track at the siding (z 100), which the player
    // reaches first unless stopped at the signal; the semaphore goes dark at z 195.
    static void EventRoute(RouteController route, TrainSpawner spawner, GameObject hud)
    {
        var prefab = EngineLoop.MakePrefab(Go("OncomingTrain"));
        // The oncoming train has its own kinematic body and collider, and its engine follows the
        // same route as the player.
        prefab.AddComponent<Train>().canMove = true;
        On<Rigidbody>(prefab.transform).isKinematic = true;
        Box(prefab.transform, 3, 4, 20, false, 2);
        Add<MeshRenderer>("Body", prefab.transform).sharedMaterials = Mats(2);
        var engine = prefab.AddComponent<TrainEngineRelease>();
        engine.follower = route;
        engine.isEventTrain = true;
        var ev = Add<EventTrain>("EventTrain");
        ev.prefab = prefab;
        ev.speed = 15;
        ev.trainSpawner = Go("OncomingSpawn", ev.transform, 0, 0, 170).transform;
        // Spawns at z 170 turned 180°, so it faces back down the track toward the player.
        ev.trainSpawner.rotation = Quaternion.Euler(0, 180, 0);
        ev.minimap = Go("EventMap", hud.transform); // the HUD's track map, shown while the train comes on
        var start = RouteTrigger("EventStart", 60, 2, ev.Activate);
        ev.enemyTrainTrigger = RouteTrigger("Siding", 100, 2, ev.PathCleared);
        var end = RouteTrigger("EventEnd", 195, 2, ev.Deactivate);
        // Only the siding and end triggers are the event's own; the start trigger reaches it
        // through the spawner list below.
        ev.triggers = new[] { ev.enemyTrainTrigger, end };
        spawner.triggers.AddRange(new[] { start, ev.enemyTrainTrigger, end });
        Fill(ev);
    }
}
