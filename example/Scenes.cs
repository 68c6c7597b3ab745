// The game's scenes, built in code as the engine would load them from the scene files: every script
// of src/ where the game holds it, wired as the editor would wire it, with blank placeholders for
// art, sounds and sprites. Prefabs are kept under an inactive holder, so only their clones run.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.ImageEffects;

public static class Scenes
{
    /// <summary>
    /// Holder for every Prefab call. Game sets it before building anything; with it null, a prefab
    /// would sit at the root, active, and run itself.
    /// </summary>
    static GameObject prefabs;

    /// <summary>Build settings: Menu (0), Game (1), Loading (2).</summary>
    public static void Register()
    {
        // The call order sets the build indices, so swapping these lines changes what LoadScene(0)
        // and LoadLevel by index open.
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("Game", Game);
        Engine.AddScene("Loading", Loading);
    }

    static void Menu()
    {
        Make("Main Camera", tag: "MainCamera").AddComponent<Camera>();
        GameObject canvas = Make("Canvas");
        ShopManager shop = Shop(Make("Shop"), canvas);
        // The menu builds the whole thief so the shop can reach a player through pl.shp. The
        // script is disabled so the player's per-frame code does not run in the menu.
        playerControl pl = Player();
        pl.shp = shop;
        pl.enabled = false;
        // A full-screen black image at alpha 0 with toGame on it, kept inactive until something
        // activates it.
        GameObject fade = Make("Fade", canvas);
        fade.AddComponent<Image>().color = new Color(0, 0, 0, 0);
        fade.AddComponent<toGame>();
        fade.SetActive(false);
    }

    static void Loading()
    {
        // The bar and the text are children of the loader's own object.
        FakeLoading loading = Make("Loading").AddComponent<FakeLoading>();
        loading.ProgressBar = Picture("LoadingBar", loading.gameObject);
        loading.Progress = Label("LoadingText", loading.gameObject);
    }

    static void Game()
    {
        prefabs = Make("Prefabs");
        // Deactivated before any Prefab call, so everything built under it stays inactive in the
        // hierarchy and only its instantiated copies run.
        prefabs.SetActive(false);

        GameObject manager = Make("GameManager");
        GameManager gm = manager.AddComponent<GameManager>();
        MissionManager mm = manager.AddComponent<MissionManager>();
        Mission mission = manager.AddComponent<Mission>();
        GameObject canvas = Make("Canvas");
        // The manager object is the shop's host, which also gives it the AudioSource that
        // GameManager.PlaySound fetches with GetComponent. GameManager.Start finds MissionManager
        // on this same object.
        ShopManager shop = Shop(manager, canvas);
        GamePrefabs gp = manager.AddComponent<GamePrefabs>();
        UIController ui = manager.AddComponent<UIController>();
        manager.AddComponent<SceneSwaper>();
        manager.AddComponent<PerfomanceChecker>();
        // A sound's id is its index here: PlaySound(0, v) plays "step" and PlaySound(11, v) plays
        // "coins", so inserting a name shifts every later id.
        gm.sounds = System.Array.ConvertAll(new[] { "step", "step2", "door", "sound3", "smoke", "hiss", "punch1", "punch2", "punch3", "potion", "gulp", "coins" }, Asset<AudioClip>);
        mm.mission = mission;
        mission.generate = true;
        // These points have no parent, so their coordinates are world positions: (10,0,10) and
        // (0,0,7).
        mission.spawnGuards = new[] { Make("GuardPoint1", null, 10, 0, 10).transform, Make("GuardPoint2", null, 0, 0, 7).transform };

        // The HUD.
        GameObject window = Make("GameWindow", canvas);
        shop.gameMoneyText = Label("Money", window);
        mm.missionName = Label("Mission", window);
        mm.anountKilledText = Label("MissionProgress", window);
        Add<Arrow>("Arrow", window);
        mm.arrow = Make("MissionArrow", window);
        mm.arrow.SetActive(false);
        // Stays hidden until GameManager.isLose is set to true, which opens it through
        // pl.loseWindow, wired below.
        GameObject lose = Make("LoseWindow", canvas);
        Label("LoseText", lose, "BUSTED");
        lose.SetActive(false);
        // Opened by GameManager.Win.
        gm.winWindow = Make("WinWindow", canvas);
        Label("WinText", gm.winWindow, "MISSION COMPLETE");
        gm.winWindow.SetActive(false);
        ui.gameScreen = window;
        ui.healthPackScreen = Make("HealthPackScreen", canvas);
        ui.healthPackScreenBar = Stat("HealthPackBar", ui.healthPackScreen);
        ui.health = Make("HealthIcon", ui.healthPackScreen);
        ui.energy = Make("EnergyIcon", ui.healthPackScreen);
        ui.healthPackScreen.SetActive(false);

        // The world: a location with the mission's places, bots walking between the way points.
        WorldInit world = Add<WorldInit>("World", null);
        world.prefabs = new[] { Prefab("Lamp") };
        world.randomSpawn = new[] { Prefab("Car"), Prefab("Van") };
        world.locationsPrefabs = new[] { Location() };
        world.locationsScene = new[] { Asset<Object>("Location") };
        // Three way points tagged botWayPoint, at world positions (20,0,20), (20,0,30) and
        // (30,0,20).
        Add<StartPoints>("StartPoints", null).startPoints = new List<Transform>
        {
            Make("WayPoint1", null, 20, 0, 20, "botWayPoint").transform,
            Make("WayPoint2", null, 20, 0, 30, "botWayPoint").transform,
            Make("WayPoint3", null, 30, 0, 20, "botWayPoint").transform
        };
        GameObject runaway = Make("RunawayPoint", null, 30, 0, -30, "runawayPoint");
        // A trigger cube with an edge of 2, carrying BotDestroyer.
        Box(runaway, 2, true);
        runaway.AddComponent<BotDestroyer>();
        Make("EnemyBox", tag: "enemyBox");

        GameObject pool = Prefab("BloodPool");
        MeshRenderer puddle = Add<MeshRenderer>("Pool", pool);
        puddle.material = Asset<Material>("blood");
        puddle.gameObject.AddComponent<bloodPool>();
        GameObject ragdoll = Prefab("Ragdoll");
        // The ragdoll's bones: Hips 1 above the ragdoll's root, and Spine 0.5 above Hips, so 1.5
        // above the root. Guard builds a body with the same names and offsets.
        GameObject hips = Make("Hips", ragdoll, 0, 1, 0);
        hips.AddComponent<Rigidbody>();
        GameObject spine = Make("Spine", hips, 0, 0.5f, 0);
        spine.AddComponent<Rigidbody>();
        spine.AddComponent<CharacterJoint>();
        // The guard and the boss differ in health (100 against 300), reward (15 against 100) and,
        // inside Guard, damage (10 against 25).
        gp.guards = new[] { Guard("Guard", false, 100, 15, pool, ragdoll).gameObject };
        gp.bosses = new[] { Guard("Boss", true, 300, 100, pool, ragdoll).gameObject };
        // The customer is tagged "enemy" yet peaceful. The shopkeeper is tagged "peaceful" and
        // stands. The prisoner is untagged, an ally and standing.
        AiController customer = Bot("Customer", "enemy", "Bag", 5);
        customer.isPeaceful = true;
        AiController shopkeeper = Bot("Shopkeeper", "peaceful", "Broom", 10);
        shopkeeper.isPeaceful = shopkeeper.isStanding = true;
        AiController prisoner = Bot("Prisoner", "Untagged", "Chains", 0);
        prisoner.isAlly = prisoner.isStanding = true;
        mm.prisonerPrefab = prisoner.gameObject;
        BotSpawner spawner = Add<BotSpawner>("BotSpawner", null);
        // The spawner makes only customers, at most 3 of them. The shopkeeper and the prisoner are
        // placed through npcs, each at its own point.
        spawner.prefabs = new[] { customer.gameObject };
        spawner.maxBots = 3;
        // This point also carries the map icon added at the end of Game.
        GameObject shopPlace = Make("ShopkeeperPoint", null, -12, 0, -12);
        spawner.npcs = new[]
        {
            new NPC { prefab = shopkeeper.gameObject, points = new[] { shopPlace.transform } },
            new NPC { prefab = prisoner.gameObject, points = new[] { Make("PrisonerPoint", null, -8, 0, -8).transform } }
        };

        // The player, wired to the HUD.
        playerControl pl = Player();
        // The game manager and the player link to each other, since each script reaches the other.
        gm.pl = pl;
        pl.gc = gm;
        pl.loseWindow = lose;
        pl.gameWindow = window;
        pl.healthBar = Stat("HealthBar", window);
        pl.enegryBar = Stat("EnergyBar", window);
        pl.immunityBar = Stat("ImmunityBar", window);
        pl.thieveObj = Make("Theft", window);
        pl.thieveBar = Stat("ThieveBar", pl.thieveObj);
        // The theft bar sits inside Theft, so hiding Theft hides the bar as well.
        pl.thieveObj.SetActive(false);
        pl.weaponHealthBar = Picture("WeaponWear", window);
        pl.weaponBreakText = Label("WeaponBroken", window, "WEAPON BROKEN");
        // Alpha 0 keeps the text invisible, and Program.Screen leaves it out until a script raises
        // the alpha.
        pl.weaponBreakText.color = new Color(1, 0.5f, 0, 0);
        pl.addedMoney = Label("AddedMoney", window);
        pl.addedMoney.color = new Color(1, 1, 1, 0);
        pl.healthPotionAmountText = Label("HealthPotions", window);
        pl.energyPotionAmountText = Label("EnergyPotions", window);
        pl.smokeAmountText = Label("SmokeBombs", window);
        pl.shurikenAmountText = Label("Shurikens", window);
        pl.buttonShuriken = Add<Button>("ShurikenButton", window);
        // atCol was set by Player(), so Player must run before these lines.
        pl.atCol.btnAttack = Add<Button>("AttackButton", window);
        pl.atCol.potion = Make("PotionInHand", pl.atCol.gameObject);
        pl.atCol.potion.SetActive(false);
        pl.smokeEffect = Add<ParticleSystem>("SmokeEffect", pl.gameObject);
        // The player's smoke starts with emission off.
        pl.smokeEffect.enableEmission = false;
        pl.smoke = Prefab("SmokeCloud");
        // Each smoke cloud gets a Destroyer whose Life is 6.
        pl.smoke.AddComponent<Destroyer>().Life = 6;
        pl.blood = Prefab("Blood");
        pl.blood.AddComponent<ParticleSystem>();
        pl.blood.AddComponent<bloodDestroy>();
        // The alarm is a child of the player: a trigger sphere of radius 5 with an empty target
        // list, linked back to the player.
        Alarm alarm = Add<Alarm>("Alarm", pl.gameObject);
        alarm.pl = pl;
        alarm.targetsCharacters = new List<GameObject>();
        Sphere(alarm.gameObject, 5);
        // A trigger sphere of radius 3, tagged fightNearby, that moves with the player.
        pl.fightNearby = Make("FightNearby", pl.gameObject, tag: "fightNearby");
        Sphere(pl.fightNearby, 3);
        // The potion prefab is tagged healthPotion and picked up through a trigger sphere of
        // radius 0.5.
        mm.healthPotion = Prefab("HealthPotion", "healthPotion");
        Sphere(mm.healthPotion, 0.5f);

        pl.joy = Add<Joystick>("Joystick", canvas);
        GameObject cam = Make("Main Camera", tag: "MainCamera");
        cam.AddComponent<Camera>();
        // The camera follows the player from height 10 at distance 12; its blur starts disabled.
        FollowIzometr follow = cam.AddComponent<FollowIzometr>();
        follow.transformtomove = pl.transform;
        follow.height = 10;
        follow.distance = 12;
        cam.AddComponent<BlurOptimized>().enabled = false;
        GameObject radarCamera = Make("Radar");
        // The radar camera shows an orthographic view 15 units in half-height.
        radarCamera.AddComponent<Camera>().orthographicSize = 15;
        radarCamera.AddComponent<radar>();
        Add<MapNavigator>("MapIcon", shopPlace);
    }

    /// <summary>The location that WorldInit spawns: the mission's places and the props.</summary>
    static GameObject Location()
    {
        // The location is itself a prefab under the inactive holder; WorldInit receives it in
        // locationsPrefabs.
        GameObject location = Prefab("Location");
        MissionContainer container = location.AddComponent<MissionContainer>();
        // These positions are local to the location: (8,0,8) and (-8,0,8).
        container.spawnPoints = new[] { Make("SpawnPoint1", location, 8, 0, 8), Make("SpawnPoint2", location, -8, 0, 8) };
        // The treasures are tagged targetPos, each with a trigger cube of edge 2.
        container.thievePositions = new[] { Make("Treasure1", location, 6, 0.5f, 0, "targetPos"), Make("Treasure2", location, -6, 0.5f, 0, "targetPos") };
        foreach (GameObject treasure in container.thievePositions) Box(treasure, 2, true);
        location.AddComponent<LocationInfo>().center = Make("Center", location, 0, 0, 5);
        // Box returns the collider, so .gameObject leads back to LeavePoint to add the script.
        Box(Make("LeavePoint", location, 0, 0, -10), 2, true).gameObject.AddComponent<LeavePoint>();
        // The door is tagged "door", with an animator and a trigger cube of edge 2.
        GameObject door = Make("Door", location, 0, 1, -5, "door");
        door.AddComponent<Animator>();
        Box(door, 2, true);
        GameObject crate = Make("Crate", location, 0, 1, 4);
        // The crate's collider is solid, not a trigger, so it blocks movement.
        Box(crate, 2, false);
        crate.AddComponent<Breakable>();
        // Locked as the editor leaves a locked door: animator and collider off, body frozen.
        GameObject locked = Make("LockedDoor", location, 3, 1, 4);
        locked.AddComponent<Animator>().enabled = false;
        Box(locked, 1, false).enabled = false;
        // FreezeAll stops every move and every turn of the locked door's body.
        locked.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        locked.AddComponent<Doors>();
        GameObject cargo = Make("Cargo", location, -4, 0, -4);
        // There are two cargo sets: the first holds Boxes and Sacks, the second holds Barrels.
        cargo.AddComponent<VariousCargo>().cargos = new[]
        {
            new Cargo { objects = new[] { Make("Boxes", cargo), Make("Sacks", cargo) } },
            new Cargo { objects = new[] { Make("Barrels", cargo) } }
        };
        Add<GeneratePrefabs>("Generator", location).prefabs = new[] { Prefab("Barrel") };
        GameObject floor = Make("Floor", location);
        floor.AddComponent<MeshRenderer>();
        // The floor's materials to choose from are "tiles" and "planks".
        floor.AddComponent<RandomTexture>().materials = new[] { Asset<Material>("tiles"), Asset<Material>("planks") };
        Add<rotat>("Sign", location);
        return location;
    }

    static ShopManager Shop(GameObject host, GameObject canvas)
    {
        // The host gets the shop and an AudioSource. The panel starts inactive.
        ShopManager shop = host.AddComponent<ShopManager>();
        host.AddComponent<AudioSource>();
        GameObject panel = Make("ShopPanel", canvas);
        panel.SetActive(false);
        // There are five upgrade prices, 50 up to 250 in steps of 50.
        shop.priceUpgrades = new[] { 50, 100, 150, 200, 250 };
        // These arrays line up by index with each other and with Player(): weapon 0 (Fists) costs
        // 0, weapon 2 (Axe) costs 250. Model 0 ("thief") costs 0 and model 1 ("ninja") costs 150.
        shop.weaponsBought = new bool[3];
        shop.weaponsPrice = new[] { 0, 100, 250 };
        shop.modelsBought = new bool[2];
        shop.modelPrice = new[] { 0, 150 };
        shop.healthPotionPrice = 20;
        shop.energyPotionPrice = 20;
        shop.smokeBombPrice = 30;
        shop.shurikenPrice = 40;
        shop.healthPotionAmountText = Label("HealthPotionCount", panel);
        shop.energyPotionAmountText = Label("EnergyPotionCount", panel);
        shop.smokeBombAmountText = Label("SmokeBombCount", panel);
        shop.shurikenAmountText = Label("ShurikenCount", panel);
        shop.modelsSprite = new[] { Asset<Sprite>("thief"), Asset<Sprite>("ninja") };
        shop.modelImage = Picture("SkinImage", panel);
        shop.modelButtonText = ButtonLabel("SkinButton", panel);
        shop.modelPriceText = Label("SkinPrice", panel);
        shop.modelMoneyIcon = Picture("SkinMoneyIcon", panel);
        shop.weaponsImage = new[] { Asset<Sprite>("fists"), Asset<Sprite>("bat"), Asset<Sprite>("axe") };
        shop.wpImage = Picture("WeaponImage", panel);
        shop.moneyIcon = Picture("WeaponMoneyIcon", panel);
        shop.hpImageBar = Stat("HealthLevel", panel);
        shop.stImageBar = Stat("StaminaLevel", panel);
        shop.dmImageBar = Stat("DamageLevel", panel);
        shop.shopMoneyText = Label("ShopMoney", panel);
        shop.wpPriceText = Label("WeaponPrice", panel);
        shop.hpPriceText = Label("HealthPrice", panel);
        shop.stPriceText = Label("StaminaPrice", panel);
        shop.dmPriceText = Label("DamagePrice", panel);
        shop.btnUpgradeHeath = ButtonLabel("UpgradeHealth", panel);
        shop.btnUpgradeStamina = ButtonLabel("UpgradeStamina", panel);
        shop.btnUpgradeDamage = ButtonLabel("UpgradeDamage", panel);
        shop.btnBuy = ButtonLabel("BuyWeapon", panel);
        shop.damageInfo = Label("WeaponDamage", panel);
        // The weapon's damage shows on 20 cells and its health on 10.
        shop.damageBar = Steps("WeaponDamageBar", panel, 20);
        shop.healthBar = Steps("WeaponHealthBar", panel, 10);
        shop.ss = Asset<AudioClip>("select");
        shop.ss2 = Asset<AudioClip>("mode");
        return shop;
    }

    /// <summary>The thief with its model, skins and three weapons; the Game wires it to the HUD.</summary>
    static playerControl Player()
    {
        GameObject go = Make("Player", tag: "Player");
        // The controller's center is 1 above the player's feet.
        go.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
        playerControl pl = go.AddComponent<playerControl>();
        GameObject model = Make("Model", go);
        pl.anim = model.AddComponent<Animator>();
        pl.atCol = model.AddComponent<attackCollider>();
        // The attack collider links back to the player.
        pl.atCol.pl = pl;
        model.AddComponent<weaponBoxControl>();
        // A trigger cube of edge 1, centered 1 above the model's origin.
        Box(model, 1, true).center = new Vector3(0, 1, 0);
        pl.model = model.AddComponent<SkinnedMeshRenderer>();
        pl.dif = Asset<Material>("thief");
        pl.invs = Asset<Material>("invisible");
        // The model order matches shop.modelsSprite: index 0 is "thief" (pl.dif), index 1 is
        // "ninja".
        pl.modelsSprite = new[] { pl.dif, Asset<Material>("ninja") };
        // This order matches the shop's weapon arrays: Fists, Bat, Axe.
        pl.weapons = new[]
        {
            Weapon("Fists", model, WeaponInfo.WeaponClass.Empty, 5, 10, 0),
            Weapon("Bat", model, WeaponInfo.WeaponClass.OneHand, 10, 15, 20),
            Weapon("Axe", model, WeaponInfo.WeaponClass.TwoHand, 20, 25, 30)
        };
        return pl;
    }

    /// <summary>A weapon in the hand, in front of the thief; health 0 makes it one that never wears.</summary>
    static WeaponInfo Weapon(string name, GameObject hand, WeaponInfo.WeaponClass weaponClass, int damage, int energy, int health)
    {
        // The weapon is placed at (0.4, 1, 0.6) from the hand and tagged "weapon".
        GameObject go = Make(name, hand, 0.4f, 1, 0.6f, "weapon");
        BoxCollider box = Box(go, 1, true);
        // This overwrites the cube of edge 1 that Box set, making a 0.2 by 0.2 by 1 blade;
        // isTrigger stays true.
        box.size = new Vector3(0.2f, 0.2f, 1);
        WeaponInfo weapon = go.AddComponent<WeaponInfo>();
        weapon.weaponClass = weaponClass;
        weapon.damage = damage;
        weapon.enegryCount = energy;
        weapon.healthMax = weapon.healthCurrent = health;
        // Fists, with health 0, get immunity; Bat (20) and Axe (30) do not.
        weapon.immunity = health == 0;
        return weapon;
    }

    static AiController Guard(string name, bool boss, float health, int reward, GameObject bloodPool, GameObject ragdoll)
    {
        AiController ai = Bot(name, "enemy", "Baton", reward);
        GameObject body = Make("Body", ai.gameObject);
        // Body gets Hips and Spine with the same names and offsets as the ragdoll prefab's bones.
        Make("Spine", Make("Hips", body, 0, 1, 0), 0, 0.5f, 0);
        body.AddComponent<RagdollLoader>().ragdoll = ragdoll;
        ai.isBoss = boss;
        ai.healthMaximum = health;
        // The damage is set once here and copied as a value into the baton and into botAttack, so
        // all three agree: 25 for a boss, 10 otherwise.
        ai.damage = boss ? 25 : 10;
        ai.bloodPref = bloodPool;
        policeBaton baton = ai.weapons[0].AddComponent<policeBaton>();
        baton.Papa = ai;
        baton.DamageWeapon = ai.damage;
        // The weapon's tag changes from the Untagged given by Bot to enemyWeapon.
        ai.weapons[0].tag = "enemyWeapon";
        Box(ai.weapons[0], 0.5f, true);
        botAttack attack = ai.gameObject.AddComponent<botAttack>();
        attack.isBoss = boss;
        attack.Damage = ai.damage;
        return ai;
    }

    static AiController Bot(string name, string tag, string weapon, int reward)
    {
        // The bot is built under the holder with the given tag, so only its spawned copies run.
        GameObject go = Prefab(name, tag);
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
        AiController ai = go.AddComponent<AiController>();
        ai.anim = go.AddComponent<Animator>();
        ai.reward = reward;
        ai.weapons = new[] { Make(weapon, go, 0.4f, 1, 0.6f) };
        // The weapon starts hidden.
        ai.weapons[0].SetActive(false);
        GameObject canvas = Make("BotCanvas", go, 0, 2.2f, 0);
        // One canvas, 2.2 above the bot, serves as both canvasBot and healthBarTransform.
        ai.canvasBot = ai.healthBarTransform = canvas.transform;
        ai.healthBar = Stat("BotHealth", canvas);
        // The radar point is 5 above the bot and carries the "point" material.
        ai.radarPoint = Make("RadarPoint", go, 0, 5, 0);
        ai.radarPoint.AddComponent<MeshRenderer>().material = Asset<Material>("point");
        return ai;
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        // The parent is set before the position, so x, y and z are relative to the parent, and are
        // world coordinates when there is none.
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static T Add<T>(string name, GameObject parent) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    static GameObject Prefab(string name, string tag = "Untagged")
    {
        // Relies on prefabs being set; see the field.
        return Make(name, prefabs, tag: tag);
    }

    static T Asset<T>(string name) where T : Object, new()
    {
        // Makes a new object of type T that carries only the given name.
        return new T { name = name };
    }

    static BoxCollider Box(GameObject go, float size, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        // A cube of the given edge on all three axes.
        box.size = Vector3.one * size;
        box.isTrigger = trigger;
        return box;
    }

    static void Sphere(GameObject go, float radius)
    {
        SphereCollider sphere = go.AddComponent<SphereCollider>();
        sphere.radius = radius;
        // Always a trigger.
        sphere.isTrigger = true;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>A button with its label; the shop reaches the button as the label's parent.</summary>
    static Text ButtonLabel(string name, GameObject parent)
    {
        return Label(name + "Text", Add<Button>(name, parent).gameObject);
    }

    static Image Picture(string name, GameObject parent)
    {
        Image image = Add<Image>(name, parent);
        // Every picture starts 100 by 10.
        image.rectTransform.sizeDelta = new Vector2(100, 10);
        return image;
    }

    static StatBar Stat(string name, GameObject parent)
    {
        StatBar bar = Add<StatBar>(name, parent);
        // The fill and the fader are children named after the bar: "HealthBar" gets
        // "HealthBarFill" and "HealthBarFader".
        bar.bar = Picture(name + "Fill", bar.gameObject);
        bar.fader = Picture(name + "Fader", bar.gameObject);
        return bar;
    }

    static Bar Steps(string name, GameObject parent, int count)
    {
        GameObject go = Make(name, parent);
        // The grid lays out count children named name0 up to name(count-1); count 20 gives indices
        // 0 to 19.
        go.AddComponent<GridLayoutGroup>();
        Bar bar = go.AddComponent<Bar>();
        bar.childsBgs = new GameObject[count];
        for (int i = 0; i < count; i++) bar.childsBgs[i] = Make(name + i, go);
        return bar;
    }
}
