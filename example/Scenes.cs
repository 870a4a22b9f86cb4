// The host's part: builds the scenes that Unity's scene files would hold and wires what its inspector would.
using System;
using System.Collections.Generic;
using System.Reflection;
using LANRIDOR;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds both scenes in code and wires them by hand. The static fields carry references between
/// the builders and to callers outside.
/// </summary>
public static class Scenes
{
    // Game scene references a player's hand would reach through the screen or the world.
    public static GameObject home, hurtZone, human;
    /// <summary>
    /// These are overwritten whenever a scene is built. canvas must be set before any UI helper
    /// runs. BuildPlayer sets the three camera transforms, so it has to run before BuildGame sets
    /// up the camera.
    /// </summary>
    public static Transform canvas, cameraTarget, firstPersonTarget, cameraPivot;
    // Builds the game's player with WallMoveAbility instead of MoveAbility.
    public static bool wallMovePlayer;

    public static void Register()
    {
        // The menu must stay at index 0, because Ability.inMenu tests the active scene's build
        // index against 0.
        SceneManager.RegisterScene(0, "Menu", BuildMenu);
        SceneManager.RegisterScene(1, "Game", BuildGame);
    }

    // ---- helpers ----
    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // worldPositionStays false keeps the child at local zero, so positions set later are
        // relative to the parent.
        if (parent != null) go.transform.SetParent(parent, false);
        // Passing false builds hidden panels and the switched-off prefab container.
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, Transform parent) where T : Component
    {
        // Each component gets a fresh child object of its own. Ability.UpdateState switches that
        // whole object on and off, which is why abilities need one apiece.
        return Obj(name, parent).AddComponent<T>();
    }

    public static T Ui<T>(string name, Transform parent, bool active = true) where T : Component
    {
        // The RectTransform is given at construction, so the object is a UI element from the
        // start.
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go.AddComponent<T>();
    }

    // Sets a private [SerializeField] as the inspector would.
    public static void Set(object target, string field, object value)
    {
        // GetField with these flags finds public or private instance fields declared on the
        // runtime type, but not private fields of a base class. A wrong name gives null and then a
        // NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    static Button Btn(string name, Transform parent, UnityAction click = null)
    {
        var b = Ui<Button>(name, parent);
        Ui<Image>("Icon", b.transform);
        // Listeners are optional; buttons wired later, such as the resurrect and restart buttons,
        // get extra listeners added after this one.
        if (click != null) b.onClick.AddListener(click);
        return b;
    }

    static btnCd CoolDown(Button button)
    {
        // The btnCd sits under the button, so GetComponentInChildren<btnCd> in BuildPlayer finds
        // it. Buttons without one leave buttonCoolDown null.
        var cd = Ui<btnCd>("CoolDown", button.transform);
        cd.gameObject.AddComponent<Image>();
        return cd;
    }

    static StatBar Bar(string name, Transform parent, bool active = true)
    {
        var bar = Ui<StatBar>(name, parent, active);
        bar.bar = Ui<Image>("Fill", bar.transform);
        // Every stat bar's fill is 200 by 20. The icon child is also read back later as the
        // progress bar icon.
        bar.bar.rectTransform.sizeDelta = new Vector2(200, 20);
        bar.fader = Ui<Image>("Fader", bar.transform);
        bar.icon = Ui<Image>("Icon", bar.transform);
        return bar;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        var t = Ui<Text>(name, parent);
        t.text = text;
        return t;
    }

    static MeshRenderer Model(Transform animal, float size)
    {
        var model = Obj("Model", animal);
        model.AddComponent<Animator>();
        var renderer = model.AddComponent<MeshRenderer>();
        // The bounds form a cube centred on the model, e.g. size 3 gives 3 by 3 by 3.
        renderer.bounds = new Bounds(Vector3.zero, Vector3.one * size);
        renderer.sharedMaterial = new Material { name = "Body" };
        return renderer;
    }

    static T Ability<T>(Transform animal) where T : Ability
    {
        // The child object is named after the type, e.g. Ability<Health> makes an object called
        // "Health".
        return Add<T>(typeof(T).Name, animal);
    }

    static T Stat<T>(Transform animal, StatBar bar, int baseValue) where T : StatAbility
    {
        var stat = Ability<T>(animal);
        stat.statBar = bar;
        stat.maxValue = baseValue;
        // There are six levels, e.g. base 100 gives 100, 125, 150, 200, 250, 300; maxValue starts
        // at the level-0 value.
        stat.perLevelStats = new[] { baseValue, baseValue + 25, baseValue + 50, baseValue + 100, baseValue + 150, baseValue + 200 };
        return stat;
    }

    /// <summary>
    /// These are built once for the class and shared by both scenes. The player's AgeAbility gets a
    /// copy of the list, while the ages shop uses the same Age objects.
    /// </summary>
    public static readonly Age[] ages = MakeAges();

    static Age[] MakeAges()
    {
        var result = new List<Age>();
        string[] names = { "Nymph", "Young", "Adult" };
        for (int i = 0; i < names.Length; i++)
        {
            var age = ScriptableObject.CreateInstance<Age>();
            age.name = names[i];
            // The scale grows by half per age: Nymph 1, Young 1.5, Adult 2.
            age.scale = 1 + i * .5f;
            result.Add(age);
        }
        return result.ToArray();
    }

    // UI the player's abilities use in the game scene; null in the menu.
    public class Hud
    {
        /// <summary>
        /// In the menu every field stays null; BuildGame fills all of them before calling
        /// BuildPlayer.
        /// </summary>
        public StatBar health, satiety, endurance, sleepiness, enemyHealth, childsTimer;
        public Button sprint, sleep, attack, superAttack, eat, grab, makeChild, layEgg, fall;
    }

    // The player's animal, each ability on its own child object.
    public static Player BuildPlayer(Hud hud)
    {
        // The root carries physics, sound and the tag. The model, camera targets, mouth trigger
        // and abilities go on children, and Player is added last, after every ability exists.
        var root = new GameObject("Player");
        root.tag = "Player";
        root.AddComponent<Rigidbody>();
        root.AddComponent<CapsuleCollider>();
        root.AddComponent<AudioSource>();
        // The body renderer is the one the skin ability recolours. BuildGame also finds it for
        // camera transparency, as the first Renderer under the player.
        var body = Model(root.transform, 1);
        (cameraTarget = Obj("CameraTarget", root.transform).transform).localPosition = new Vector3(0, 2, -3);
        (firstPersonTarget = Obj("FirstPersonTarget", root.transform).transform).localPosition = new Vector3(0, .3f, .3f);
        (cameraPivot = Obj("CameraPivot", root.transform).transform).localPosition = new Vector3(0, 1, 0);
        // One sphere trigger of radius 1 is shared by every ability that reacts to nearby objects.
        var mouth = Add<PlayerTriggerCollider>("Mouth", root.transform);
        var trigger = mouth.gameObject.AddComponent<SphereCollider>();
        trigger.isTrigger = true;
        trigger.radius = 1;

        var abilities = Obj("Abilities", root.transform).transform;
        // A non-null hud is what marks the game scene.
        bool game = hud != null;
        if (!game) hud = new Hud(); // the menu's player: no HUD, its fields stay null
        // The menu player always gets MoveAbility, whatever the flag says.
        if (wallMovePlayer && game)
        {
            var wall = Ability<WallMoveAbility>(abilities);
            wall.buttonFall = hud.fall.gameObject;
            hud.fall.onClick.AddListener(wall.FallOff);
        }
        else
        {
            var move = Ability<MoveAbility>(abilities);
            move.moveSpeed = 2;
        }
        // In the menu hud.health is null, so these stats get no bar.
        Stat<Health>(abilities, hud.health, 100);
        Stat<Satiety>(abilities, hud.satiety, 100);
        Stat<Endurance>(abilities, hud.endurance, 100);
        Stat<Sleepinness>(abilities, hud.sleepiness, 100);
        Ability<RegenerationAbility>(abilities).perLevelRegenerationSpeed = new[] { .5f, 1, 1.5f, 2, 2.5f, 3 };
        var sprint = Ability<SprintAbility>(abilities);
        sprint.perLevelSpeedMultipliers = new[] { 1.5f, 1.75f, 2, 2.25f, 2.5f, 3 };
        sprint.button = hud.sprint;
        // sprint.button is assigned in both scenes, null in the menu, but the click listener can
        // only be added when the button exists.
        if (game) hud.sprint.onClick.AddListener(sprint.Enable);
        var sleep = Ability<SleepAbility>(abilities);
        sleep.sleepSprite = new Sprite();
        sleep.triggerCollider = mouth;
        var attack = Ability<AttackAbility>(abilities);
        attack.triggerCollider = mouth;
        attack.enemyHealthBar = hud.enemyHealth;
        Ability<SuperAttackAbility>(abilities).triggerCollider = mouth;
        Ability<PredatorAbility>(abilities).triggerCollider = mouth;
        Ability<EatAbility>(abilities).triggerCollider = mouth;
        Ability<GrabAbility>(abilities).triggerCollider = mouth;
        Ability<GetAllysAbility>(abilities).triggerCollider = mouth;
        var makeChild = Ability<MakeChildAbility>(abilities);
        makeChild.triggerCollider = mouth;
        makeChild.childsPerBirth = 2;
        // The birth camera starts switched off under the player.
        makeChild.effectCamera = Obj("BirthCamera", root.transform, false);
        makeChild.childsTimerBar = hud.childsTimer;
        Ability<LayEggAbility>(abilities);
        Ability<GrowEggAbility>(abilities).perLevelGrowTime = new float[] { 10, 8, 6, 5, 4, 3 };
        // A copy is used, so changes to this list leave the shared ages array untouched.
        Ability<AgeAbility>(abilities).ages = new List<Age>(ages);
        var skin = Ability<CustomizeMaterialAbility>(abilities);
        skin.renderers = new Renderer[] { body };
        // These are in the same order and have the same names as the skins in BuildShops: Brown,
        // Red, Gold.
        skin.materials = new[] { new Material { name = "Brown" }, new Material { name = "Red", color = Color.red }, new Material { name = "Gold", color = Color.yellow } };

        if (game)
        {
            // The lookup below uses the exact runtime type, so every ActiveAbility found must have
            // its own key here or the indexer throws KeyNotFoundException.
            var buttons = new Dictionary<Type, Button> {
                { typeof(SleepAbility), hud.sleep }, { typeof(AttackAbility), hud.attack }, { typeof(SuperAttackAbility), hud.superAttack },
                { typeof(EatAbility), hud.eat }, { typeof(GrabAbility), hud.grab }, { typeof(MakeChildAbility), hud.makeChild }, { typeof(LayEggAbility), hud.layEgg } };
            // GetComponentsInChildren skips inactive objects by default, so only abilities on
            // active objects get buttons.
            foreach (var a in abilities.GetComponentsInChildren<ActiveAbility>())
            {
                a.button = buttons[a.GetType()];
                // Only the sleep, super attack and lay egg buttons have a cooldown child; the rest
                // leave this null.
                a.buttonCoolDown = a.button.GetComponentInChildren<btnCd>();
            }
        }
        return root.AddComponent<Player>();
    }

    // ---- scene 1: the game ----
    static void BuildGame()
    {
        // The canvas is created first because every HUD helper below parents to it.
        canvas = Ui<RectTransform>("Canvas", null);
        var hud = new Hud();
        hud.health = Bar("HealthBar", canvas);
        hud.satiety = Bar("SatietyBar", canvas);
        hud.endurance = Bar("EnduranceBar", canvas);
        hud.sleepiness = Bar("SleepinessBar", canvas);
        // Both bars start hidden; AttackAbility.ShowEnemyHealth switches the enemy bar on while
        // the fraction is above 0.
        hud.enemyHealth = Bar("EnemyHealthBar", canvas, false);
        hud.childsTimer = Bar("ChildsTimerBar", canvas, false);
        hud.sprint = Btn("SprintButton", canvas);
        // The fall button is always created, but only a wall-moving player wires it.
        hud.fall = Btn("FallButton", canvas);
        hud.sleep = Btn("SleepButton", canvas);
        CoolDown(hud.sleep);
        hud.attack = Btn("AttackButton", canvas);
        hud.superAttack = Btn("SuperAttackButton", canvas);
        CoolDown(hud.superAttack);
        hud.eat = Btn("EatButton", canvas);
        hud.grab = Btn("GrabButton", canvas);
        hud.makeChild = Btn("MakeChildButton", canvas);
        hud.layEgg = Btn("LayEggButton", canvas);
        CoolDown(hud.layEgg);

        // The player is built here, before the resurrect button needs its Health and the camera
        // needs its targets.
        var player = BuildPlayer(hud);
        // The shops are built in the game too, for the pause menu; the skins shop returned here is
        // not used.
        BuildShops();

        var ui = Add<UIController>("UIController", canvas);
        ui.moneyCounters = new[] { Label("Money", canvas), Label("PauseMoney", canvas) };
        ui.progressBarsContainer = Ui<HorizontalLayoutGroup>("ProgressBars", canvas);
        // The template starts hidden and carries a Timer label that the plain progress bar lacks.
        ui.templateProgressBar = Bar("ProgressBarTemplate", canvas, false);
        ui.templateProgressBar.timer = Label("Timer", ui.templateProgressBar.transform);
        ui.fadeScreen = Ui<Image>("FadeScreen", canvas);
        // Fully transparent black, so the fade screen shows nothing until its alpha is raised.
        ui.fadeScreen.color = new Color(0, 0, 0, 0);
        ui.damageFader = Ui<Image>("DamageFader", canvas);
        ui.progressBar = Bar("ProgressBar", canvas, false);
        ui.progressBarIcon = ui.progressBar.icon;

        var gm = Add<GameManager>("GameManager", null);
        gm.gameObject.AddComponent<GameCenterInit>();
        gm.levelReward = Label("LevelReward", canvas);
        gm.mapMarksContainer = Obj("MapMarks").transform;
        gm.winPanel = Ui<RectTransform>("WinPanel", canvas, false).gameObject;
        gm.losePanel = Ui<RectTransform>("LosePanel", canvas, false).gameObject;
        // Btn registers Health.Resurrect first; the state change back to Play is added after it.
        Btn("ResurrectButton", gm.losePanel.transform, player.GetComponentInChildren<Health>().Resurrect).onClick.AddListener(() => gm.SetGameState(GameManager.GameState.Play));
        gm.infoPanel = Ui<RectTransform>("InfoPanel", canvas, false).gameObject;
        gm.infoText = Label("InfoText", gm.infoPanel.transform);
        var tutorial = Ui<Tutorial>("Tutorial", canvas, false);
        // The tutorial starts hidden, with two panels, Move and Eat, and a Next button that steps
        // through them.
        tutorial.panels = new[] { Ui<RectTransform>("Move", tutorial.transform).gameObject, Ui<RectTransform>("Eat", tutorial.transform).gameObject };
        Btn("Next", tutorial.transform, tutorial.NextPanel);
        gm.tutorial = tutorial.gameObject;
        foreach (CounterType type in Enum.GetValues(typeof(CounterType)))
            Ui<CounterUpdater>(type + "Counter", canvas).gameObject.AddComponent<Text>().GetComponent<CounterUpdater>().counterType = type;

        var mm = Add<MissionManager>("MissionManager", null);
        mm.availableTasks = new[] { TaskType.Eat, TaskType.KillPeacefulAnimal, TaskType.KillPredator };
        mm.missionName = Label("MissionName", canvas);
        mm.pauseMissionName = Label("PauseMissionName", canvas);
        mm.anountKilledText = Label("Killed", canvas);
        mm.arrow = Obj("Arrow");
        // One generated mission pays 500 on winning, starting with one task: eat 2.
        var mission = Add<Mission>("Mission 1", mm.transform);
        mission.generate = true;
        mission.winReward = 500;
        mission.tasks = new List<Task> { new Task(TaskType.Eat, 2) };
        // One button restarts both the missions and the player's children.
        Btn("RestartButton", canvas, mm.Restart).onClick.AddListener(player.GetComponentInChildren<MakeChildAbility>().Restart);

        var controls = Ui<ControlsPanel>("ControlsPanel", canvas);
        controls.moveTarget = player.transform;
        var cheats = Add<ScriptForCheats>("Cheats", canvas);
        // The cheats panel starts hidden; the left and right buttons call into the cheats script.
        cheats.cheats = Ui<RectTransform>("CheatsPanel", canvas, false).gameObject;
        Ui<OnCheats>("CheatsButton", canvas);
        Btn("CheatLeft", canvas, cheats.LeftButton);
        Btn("CheatRight", canvas, cheats.RightButton);

        // world
        Obj("Environment").AddComponent<AwakeBatch>();
        home = Obj("Home");
        home.tag = "Home";
        // Home is a trigger zone at (0,0,-5), tagged so it can be found by tag.
        home.transform.position = new Vector3(0, 0, -5);
        home.AddComponent<BoxCollider>().isTrigger = true;
        Add<Billboard>("HomeSign", home.transform);

        // The prefabs must exist before GamePrefabs reads them; the keys used below must match
        // those set in BuildPrefabs.
        var prefabs = BuildPrefabs();
        var gp = Add<GamePrefabs>("GamePrefabs", null);
        var foodPoints = Obj("FoodPoints").transform;
        // Three food points at (8,0,8), (10,0,8) and (12,0,8).
        for (int i = 0; i < 3; i++) Obj("Point" + i, foodPoints).transform.position = new Vector3(8 + i * 2, 0, 8);
        // The item tag "food" matches the tag given to the Crumb prefab.
        gp.items = new[] { new GamePrefabs.GameItem { name = "Food", tag = "food", items = new[] { prefabs["Crumb"] }, pointsContainer = foodPoints, keepCount = true } };
        gp.bots = new[] { prefabs["Beetle"], prefabs["Spider"] };
        gp.allys = new[] { prefabs["Female"] };
        gp.childBot = prefabs["Child"];
        gp.makeChildParticles = prefabs["BirthParticles"];
        gp.childGrowUpParticles = prefabs["GrowUpParticles"];
        gp.mapMark = prefabs["MapMark"];
        gp.mannequinCamera = prefabs["MannequinCamera"];
        gp.cockroachSimulatorItems.egg = prefabs["Egg"];

        hurtZone = Obj("Fire");
        hurtZone.transform.position = new Vector3(-8, 0, 8);
        hurtZone.AddComponent<BoxCollider>().isTrigger = true;
        var hurt = hurtZone.AddComponent<HurtCollider>();
        // The fire at (-8,0,8) hurts at rate 5. Its three food points, at local (0,0,1), (1,0,1)
        // and (2,0,1), go with a spawn count of 2.
        hurt.hurtRate = 5;
        hurt.connectedObject = Obj("Flames", hurtZone.transform, false);
        hurt.foodPoints = new Transform[3];
        for (int i = 0; i < 3; i++) (hurt.foodPoints[i] = Obj("FoodPoint" + i, hurtZone.transform).transform).localPosition = new Vector3(i, 0, 1);
        hurt.foodToSpawn = 2;

        var bm = Add<BotManager>("BotManager", null);
        // At most 6 bots and 2 allies. Waypoints sit at x -6, 0 and 6 on z 12, and ally points at
        // (3,0,3) and (4,0,3).
        bm.maxBots = 6;
        bm.allysCount = 2;
        bm.wayPointsContainer = Obj("WayPoints").transform;
        bm.allysPointsContainer = Obj("AllyPoints").transform;
        for (int i = 0; i < 3; i++) Obj("WayPoint" + i, bm.wayPointsContainer).transform.position = new Vector3(-6 + i * 6, 0, 12);
        for (int i = 0; i < 2; i++) Obj("AllyPoint" + i, bm.allysPointsContainer).transform.position = new Vector3(3 + i, 0, 3);

        human = BuildHuman();

        var cam = Add<Camera>("Main Camera", null);
        // The MainCamera tag is what makes Camera.main return this camera.
        cam.tag = "MainCamera";
        var follow = cam.gameObject.AddComponent<SmoothFollow>();
        follow.target = cameraTarget;
        // The pivot, 1 unit above the player, is where the wall clip starts. The third-person
        // target sits 2 up and 3 behind.
        follow.wallClipStartPos = cameraPivot;
        follow.positionDamping = follow.rotationDamping = 5;
        follow.useWallClip = true;
        follow.transparentRenderers = new Renderer[] { player.GetComponentInChildren<Renderer>() };
        // A linear curve: distance 0 gives transparency 0 and distance 1 gives 1.
        follow.transparencyByDistanceCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        var changer = cam.gameObject.AddComponent<CamChanger>();
        changer.smoothFollow = follow;
        // Index 0 is the third-person target and index 1 the first-person one.
        changer.targets = new[] { follow.target, firstPersonTarget };
        Btn("CamButton", canvas, changer.ChangeCam);
        // This SceneSwaper is created here just to serve the menu button.
        Btn("MenuButton", canvas, Add<SceneSwaper>("SceneSwaper", null).NextScene);
    }

    /// <summary>
    /// Every bot gets movement, pathfinding and a Health with only maxValue set. Unlike the
    /// player's stats it gets no bar and no per-level values. Each extra type goes on its own
    /// child, and Bot is added after all of them.
    /// </summary>
    static Bot BuildBot(string name, Transform parent, Animal.Side side, int health, float size, params Type[] extra)
    {
        var root = Obj(name, parent);
        root.AddComponent<Rigidbody>();
        root.AddComponent<CapsuleCollider>();
        root.AddComponent<AudioSource>();
        Model(root.transform, size);
        var abilities = Obj("Abilities", root.transform).transform;
        Ability<MoveAbility>(abilities);
        Ability<PathFindAbility>(abilities);
        Ability<Health>(abilities).maxValue = health;
        foreach (Type type in extra) Obj(type.Name, abilities).AddComponent(type);
        var bot = root.AddComponent<Bot>();
        bot.side = side;
        return bot;
    }

    // Prefabs, kept under a switched-off object as assets are.
    static Dictionary<string, GameObject> BuildPrefabs()
    {
        // The container is switched off, so the prefab objects under it, though themselves active,
        // stay inactive in the hierarchy.
        var container = Obj("Prefabs", null, false).transform;
        var prefabs = new Dictionary<string, GameObject>();
        var crumb = Obj("Crumb", container);
        crumb.tag = "food";
        crumb.AddComponent<SphereCollider>();
        crumb.AddComponent<Food>().size = 2;
        prefabs["Crumb"] = crumb;
        // Beetle is neutral with 30 health at size 1; Spider is an enemy with 60 at 1.5. Female is
        // an ally with 50, and Child an ally with 20 at size 0.5.
        prefabs["Beetle"] = BuildBot("Beetle", container, Animal.Side.Neutral, 30, 1).gameObject;
        prefabs["Spider"] = BuildBot("Spider", container, Animal.Side.Enemie, 60, 1.5f).gameObject;
        prefabs["Female"] = BuildBot("Female", container, Animal.Side.Ally, 50, 1, typeof(AllyAbility)).gameObject;
        prefabs["Child"] = BuildBot("Child", container, Animal.Side.Ally, 20, .5f, typeof(AllyAbility), typeof(ChildAbility)).gameObject;
        prefabs["BirthParticles"] = Obj("BirthParticles", container);
        prefabs["GrowUpParticles"] = Obj("GrowUpParticles", container);
        var mark = Obj("MapMark", container);
        Add<MeshRenderer>("Icon", mark.transform).sharedMaterial = new Material();
        prefabs["MapMark"] = mark;
        var mannequinCamera = Add<Camera>("MannequinCamera", container);
        Obj("Target", mannequinCamera.transform);
        prefabs["MannequinCamera"] = mannequinCamera.gameObject;
        var egg = Add<CockroachEgg>("Egg", container);
        // Each egg spawns 2 cockroaches.
        egg.cockroachesToSpawn = 2;
        egg.eggProgressSprite = new Sprite();
        egg.gameObject.AddComponent<AudioSource>().clip = new AudioClip();
        prefabs["Egg"] = egg.gameObject;
        return prefabs;
    }

    // The human boss: punches or sprays with IK.
    static GameObject BuildHuman()
    {
        // The human is an enemy with 200 health at size 3. Its BossAbility makes
        // AttackAbility.CountKill count its death as KillBoss.
        var bot = BuildBot("Human", null, Animal.Side.Enemie, 200, 3, typeof(BossAbility), typeof(WeaponAttackAbility));
        bot.transform.position = new Vector3(0, 0, 10);
        var weapon = bot.GetComponentInChildren<WeaponAttackAbility>();
        weapon.ik = bot.gameObject.AddComponent<RootMotion.FinalIK.BipedIK>();
        weapon.handTarget = Obj("HandTarget", bot.transform).transform;
        weapon.handOriginPos = Obj("HandOrigin", bot.transform).transform;
        // The hand's rest position is at local (0.5,1,0).
        weapon.handOriginPos.localPosition = new Vector3(.5f, 1, 0);
        weapon.handOriginSprayPos = Obj("HandSprayOrigin", bot.transform).transform;
        // The target starts far off at (1000,1000,1000).
        weapon.targetPos = Vector3.one * 1000;
        // The spray can is a child of the hand target, so it moves with the IK hand.
        var can = Add<Weapon>("SprayCan", weapon.handTarget);
        can.type = Weapon.Type.Spray;
        var spray = Add<Spray>("Cloud", can.transform);
        // The spray cloud is a trigger sphere with its own audio source.
        spray.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        spray.audio = spray.gameObject.AddComponent<AudioSource>();
        spray.audio.clip = new AudioClip();
        return bot.gameObject;
    }

    // ---- scene 0: the menu ----
    static void BuildMenu()
    {
        // As in the game, the canvas comes first. The menu player is built without a HUD.
        canvas = Ui<RectTransform>("Canvas", null);
        var player = BuildPlayer(null);
        player.gameObject.AddComponent<AnimationsHelper>();

        // The same shop builder is used here; the menu also adds scrolling and one item per skin.
        var skins = BuildShops();
        var scroll = skins.gameObject.AddComponent<ScrollRect>();
        scroll.content = Ui<RectTransform>("Content", skins.transform);
        var list = Ui<RectTransform>("List", scroll.content);
        for (int i = 0; i < skins.skins.Length; i++)
        {
            var item = ShopItem<SkinShopItem>("Skin" + i, list);
            item.priceText = Label("Price", item.transform);
            // The state label starts out reading "Bought".
            item.stateText = Label("State", item.transform, "Bought");
            item.skinName = Label("Name", item.transform);
            item.descriptionText = Label("Description", item.transform);
            Btn("Select", item.transform, item.Select);
        }
        var scrollButtons = Ui<ScrollViewHelper>("ScrollButtons", skins.transform);
        scrollButtons.scrollRect = scroll;
        Btn("ScrollLeft", scrollButtons.transform, scrollButtons.ScrollLeft);
        Btn("ScrollRight", scrollButtons.transform, scrollButtons.ScrollRight);

        var agesShop = Ui<AgesShop>("AgesShop", canvas);
        agesShop.customizeName = typeof(AgeAbility).FullName;
        agesShop.ageAbility = player.GetComponentInChildren<AgeAbility>();
        agesShop.ageItems = new AgesShop.AgeItem[ages.Length];
        agesShop.ageShopItems = new AgesShopItem[ages.Length];
        for (int i = 0; i < ages.Length; i++)
        {
            // Prices are 250 per step: Nymph 0, Young 250, Adult 500. Each shop item shares its
            // index with the matching age item.
            agesShop.ageItems[i] = new AgesShop.AgeItem { age = ages[i], price = 250 * i, description = ages[i].name };
            var item = agesShop.ageShopItems[i] = ShopItem<AgesShopItem>("Age" + i, agesShop.transform);
            item.ageName = Label("Name", item.transform);
            item.descriptionText = Label("Description", item.transform);
        }
        Btn("Grow", agesShop.transform, agesShop.UpgradeAge);

        Add<MenuManager>("MenuManager", null);
        foreach (CounterType type in Enum.GetValues(typeof(CounterType)))
            Ui<CounterUpdater>(type + "Counter", canvas).gameObject.AddComponent<Text>().GetComponent<CounterUpdater>().counterType = type;
        // Program finds this object with FindObjectOfType and calls NextScene, just as the play
        // button does.
        var swaper = Add<SceneSwaper>("SceneSwaper", null);
        Btn("PlayButton", canvas, swaper.NextScene);

        var settings = Ui<SettingsManager>("Settings", canvas);
        settings.soundSlider = Ui<Slider>("Sound", settings.transform);
        settings.musicSlider = Ui<Slider>("Music", settings.transform);

        var daily = Ui<DailyReward>("DailyReward", canvas);
        daily.dayImages = new Image[7];
        // Seven day images, named Day1 to Day7, each with a sprite of the same name.
        for (int i = 0; i < 7; i++) (daily.dayImages[i] = Ui<Image>("Day" + (i + 1), daily.transform)).sprite = new Sprite { name = "Day" + (i + 1) };
        daily.todayImage = Ui<Image>("Today", daily.transform);

        var styles = Add<TextStylesBase>("TextStyles", null);
        // Header text is size 40 with a shadow, Normal 24 with an outline, and Small 16 in grey
        // with neither.
        styles.styles = new[] {
            new TStyle { type = TextStyleType.Header, textSize = 40, textColor = Color.white, shadowOffset = new Vector2(2, -2), useOutline = false },
            new TStyle { type = TextStyleType.Normal, textSize = 24, textColor = Color.white, useShadow = false, outlineOffset = new Vector2(1, 1) },
            new TStyle { type = TextStyleType.Small, textSize = 16, textColor = Color.grey, useShadow = false, useOutline = false } };
        Label("Title", canvas, "Cockroach Simulator").gameObject.AddComponent<TextStyle>().type = TextStyleType.Header;

        var map = Ui<ScrollRect>("LevelsMap", canvas);
        map.content = Ui<RectTransform>("Levels", map.transform);
        var zoom = map.content.gameObject.AddComponent<PinchZoom>();
        zoom.scrollRect = map;
        // Pinch zoom on the levels map is limited to half size at least and double size at most.
        zoom.minZoom = .5f;
        zoom.maxZoom = 2;
        map.content.gameObject.AddComponent<SwipePanelLevel>();
        map.gameObject.AddComponent<SimpleSwipe>();

        var sdk = Ui<TestAds>("SdkTest", canvas, false);
        // These fields are private, so Set writes them by name; the object starts hidden.
        Set(sdk, "loadingPanel", Ui<RectTransform>("Loading", sdk.transform).gameObject);
        Set(sdk, "charText", Label("Log", sdk.transform));
        Set(sdk, "bookId", GameManager.balanceSheetId);
        Btn("Restart", sdk.transform, sdk.Restart);
        Add<AdsActivator>("AdsActivator", null).ads = new[] { sdk.gameObject };
        var click = Ui<ClickBehaviour>("RewardButton", sdk.transform);
        click.clickObject = sdk.gameObject;
        // The method to call is named only by this string, "Reward", on the SDK test object.
        click.clickFunction = "Reward";
        click.gameObject.AddComponent<Button>().onClick.AddListener(click.PerformClick);
    }

    // The skins shop and the abilities shop, in the menu and in the game's pause menu: opening loads the levels bought.
    static SkinsShop BuildShops()
    {
        // The canvas must already be set by the scene builder. Brown keeps the default price, and
        // each skin's value range rises by one: 0–3, 1–4, 2–5.
        var skins = Ui<SkinsShop>("SkinsShop", canvas);
        skins.skins = new[] {
            new SkinsShop.Skin { name = "Brown", description = "A house cockroach", minValue = 0, maxValue = 3 },
            new SkinsShop.Skin { name = "Red", description = "A fast one", price = 300, minValue = 1, maxValue = 4 },
            new SkinsShop.Skin { name = "Gold", description = "A rare one", price = 1000, minValue = 2, maxValue = 5 } };

        var abilitiesShop = Ui<AbilitiesShop>("AbilitiesShop", canvas);
        // These strings are type names, so they must match the ability classes' spelling exactly,
        // e.g. Sleepinness.
        string[] upgradable = { "Health", "Satiety", "Endurance", "Sleepinness", "RegenerationAbility", "GrowEggAbility" };
        foreach (string name in upgradable)
        {
            var row = Ui<UpgradableAbility>(name, abilitiesShop.transform);
            row.abilityTypeName = name;
            // Each upgradable row has three paid levels costing 100, 200 and 400.
            row.levelsPrices = new[] { 100, 200, 400 };
            row.buyButton = Btn("Buy", row.transform, row.Upgrade).gameObject;
            row.priceText = Label("Price", row.transform);
            row.bar = Ui<Bar>("Bar", row.transform);
            row.bar.fill = Ui<Image>("Fill", row.bar.transform);
        }
        return skins;
    }

    static T ShopItem<T>(string name, Transform parent) where T : ShopItem
    {
        var item = Ui<T>(name, parent);
        item.skinImage = Ui<RawImage>("Preview", item.transform);
        item.camera = Add<Camera>("Camera", item.transform);
        item.mannequinTarget = Obj("Target", item.camera.transform).transform;
        // The mannequin target sits 2 units in front of the item's own camera.
        item.mannequinTarget.localPosition = new Vector3(0, 0, 2);
        return item;
    }
}
