/*
 * Builds each scene's objects in code, the way the editor's scenes and prefabs would hold them,
 * and returns the script that Program drives. Each public builder begins with NewScene and makes
 * objects with Obj. It registers prefabs and level layouts under resource paths, fills the
 * scripts' public fields, and writes the static state in Constants and PlayerPrefs that the scene
 * reads. The stick-man levels are built in two steps. Level makes the scene and the prefabs
 * StickManSpawnManager holds, and Def makes the layout object at the path for that mode and level.
 * Play and Hit drive time and collisions afterwards.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for each script: builds its scene in code, as the editor's scene and prefabs would
/// hold it, ready for its first frame.
/// </summary>
public static class Scenes {
    /// <summary>
    /// Every tag the builders use. NewScene clears only objects carrying one of these, so a builder
    /// that uses a new tag needs it added here or its objects outlive their scene.
    /// </summary>
    static readonly string[] Tags = { "Untagged", "Player", "Enemy", "SAM", "AirAttack", "LandTurret", "File",
                                      "PlayerPosition", "MainCamera", "FileCutSound", "CameraTutorial" };

    /// <summary>Takes the last scene's objects out, as loading another scene does.</summary>
    static void NewScene() {
        foreach (string tag in Tags)
            foreach (GameObject g in GameObject.FindGameObjectsWithTag(tag)) Object.Destroy(g);
    }

    public static GameObject Obj(string name, string tag = "Untagged", float x = 0, float y = 0, float z = 0) {
        // The tag is set at creation so NewScene can find the object later.
        GameObject g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    /// <summary>A prefab: an asset, kept out of the scene.</summary>
    public static GameObject Prefab(string name, string tag = "Untagged") {
        GameObject g = Obj(name, tag);
        Resources.Put("Prefabs/" + name, g);
        return g;
    }

    public static void Play(float seconds, float frame = 0.0625f) {
        // Plays ceil(seconds / frame) frames; for example, Play(2, 0.5) runs at t = 0, 0.5, 1 and
        // 1.5, four frames. With 0.0625 and 0.5 the sums of t are exact, but a step that is not a
        // power of two can gain a frame from rounding.
        for (float t = 0; t < seconds; t += frame) Time.PlayFrame(frame);
    }

    public static void Hit(GameObject target, GameObject by, Vector3 point) {
        // Builds the collision the physics engine would report: the other object's Collider and a
        // single contact at point. If by has no Collider, the collision carries null.
        target.SendMessage("OnCollisionEnter", new Collision { collider = by.GetComponent<Collider>(), contacts = new[] { new ContactPoint { point = point } } });
    }

    static HudScript Hud() {
        HudScript hud = Obj("HUD").AddComponent<HudScript>();
        hud.missionText = hud.gameObject.AddComponent<Text>();
        hud.gameOverPanel = Obj("GameOver");
        hud.levelCompletePanel = Obj("LevelComplete");
        // Both panels start hidden, so an active one after play means the level showed it.
        hud.gameOverPanel.SetActive(false);
        hud.levelCompletePanel.SetActive(false);
        return hud;
    }

    static GameObject Enemy(string name) {
        GameObject e = Prefab(name, "Enemy");
        // The attack receiver's weapon is a Weapon on the same enemy object.
        e.AddComponent<AttackAnimationEventReciever>().weapon = e.AddComponent<Weapon>();
        e.AddComponent<HealthController>();
        e.AddComponent<AIController>().PrimaryTarget_Tag = "Player";
        e.AddComponent<Animator>();
        e.AddComponent<EnemyPetrol>();
        return e;
    }

    static T Marker<T>(float x, float z) where T : Component, new() {
        // The object is named after the component type and placed at (x, 0, z).
        return Obj(typeof(T).Name, "Untagged", x, 0, z).AddComponent<T>();
    }

    static Transform Marker(float x, float z) { return Obj("Marker", "Untagged", x, 0, z).transform; }

    static Transform Laser(float at, Vector3 scale, float onTime, float offTime) {
        // Placed on the diagonal at (at, 0, at), with the scale and blink times that Program later
        // prints from the laser clones.
        DoneLaserBlinking blink = Marker<DoneLaserBlinking>(at, at);
        blink.transform.localScale = scale;
        blink.onTime = onTime;
        blink.offTime = offTime;
        return blink.transform;
    }

    /// <summary>The level scene that StickManSpawnManager runs in, with its prefabs.</summary>
    static StickManSpawnManager Level(Constants.GAME_MODE mode, int level) {
        NewScene();
        // Mode and level go into Constants before the manager exists, so they are already set when
        // its code reads them.
        Constants.SelectedGameMode = mode;
        Constants.Selected_Level = level;
        // Tagged PlayerPosition, with the agent starting disabled.
        Obj("Player", "PlayerPosition").AddComponent<NavMeshAgent>().enabled = false;
        Obj("Main Camera", "MainCamera").AddComponent<CameraSecondOption>();
        StickManSpawnManager m = Obj("SpawnManager").AddComponent<StickManSpawnManager>();
        m.HUDscript = Hud();
        m.PlayerCamera = Obj("PlayerCamera");
        m.escapeCheckPoint = Obj("EscapeCheckPoint");
        m.escapeCheckPoint.AddComponent<EnableEscapeCheckPointType>();
        m.guidingArrow = Obj("GuidingArrow");
        m.PopUpDes = new[] { Obj("Hint").AddComponent<HintDesc>() };
        // Guard first and Prisoner second; the Spot calls use prefabID 0 and 1.
        m.enemyPrefabs = new[] { Enemy("Guard"), Enemy("Prisoner") };
        m.friendPrefab = Prefab("Friend");
        m.CCTVCamera = Prefab("CCTV");
        m.Sniper = Prefab("Sniper");
        m.LaserFence = Prefab("Laser");
        // Both laser prefabs carry DoneLaserBlinking, which Program reads on their clones.
        m.LaserFence.AddComponent<DoneLaserBlinking>();
        m.InvisibleLaserFence = Prefab("InvisibleLaser");
        m.InvisibleLaserFence.AddComponent<DoneLaserBlinking>();
        m.Hammer = Prefab("Hammer");
        m.KeyPrefab = Prefab("Key");
        m.Diamond = Prefab("Diamond");
        m.TextMeshOnWall = Prefab("WallText");
        // WallText carries a TextMesh, which Program reads on its clone.
        m.TextMeshOnWall.AddComponent<TextMesh>();
        return m;
    }

    static StickManSpawnDef Def(string path, params LevelPositionData[] enemies) {
        // Named by its resource path and registered at that path only after its fields are set.
        StickManSpawnDef def = Obj(path).AddComponent<StickManSpawnDef>();
        def.positions = enemies;
        // The player marker at (2, 0, 3) and the checkpoint marker at (40, 0, 40) are the same for
        // both levels built here.
        def.playerPosition = Marker(2, 3);
        def.EscapeCheckPint = Marker(40, 40);
        def.levelDescription = "Find the key, get past the guards and the lasers and reach the gate before time runs out";
        def.levelDuration = 120;
        def.CameraAngle = 30;
        Resources.Put(path, def.gameObject);
        return def;
    }

    static LevelPositionData Spot(int prefabID, float health, float damage, float x, float z) {
        LevelPositionData p = Marker<LevelPositionData>(x, z);
        p.prefabID = prefabID;
        p.health = health;
        p.damage = damage;
        return p;
    }

    /// <summary>
    /// An escape level at LevelDetails_EscapePlan/Lvl&lt;level&gt;: an alert guard, an angry
    /// prisoner and a patrolling guard, a CCTV camera, a sniper, two blinking lasers, the friend, items, a hint and wall text.
    /// </summary>
    public static StickManSpawnManager EscapeLevel(int level) {
        StickManSpawnManager m = Level(Constants.GAME_MODE.ESCAPE, level);
        // Three enemies along x. The alert guard (prefab 0, health 100, damage 10) stands at 10,
        // the angry prisoner (prefab 1, 50, 5) at 20, and the patrolling guard (prefab 0, 80, 20)
        // at 30.
        LevelPositionData alert = Spot(0, 100, 10, 10, 0), angry = Spot(1, 50, 5, 20, 0), patrol = Spot(0, 80, 20, 30, 0);
        alert.hasAlertAI = true;
        alert.aiID = 1;
        // It reports only to guard id 3.
        alert.guardsIDs = new[] { 3 };
        alert.canReportToGuards = true;
        angry.type = LevelPositionData.PositionType.STANDINGANGRY;
        angry.have_key = true;
        // The patrol route has two markers, (30, 0, 10) and (30, 0, 20).
        patrol.gameObject.AddComponent<PetrolPositions>().PetrolPositionsList = new[] { Marker(30, 10), Marker(30, 20) };
        StickManSpawnDef def = Def("LevelDetails_EscapePlan/Lvl" + level, alert, angry, patrol);
        def.isEscapeLevel = true;
        // Reward type 2 goes on the def; Program reads the reward off the checkpoint's
        // EnableEscapeCheckPointType.
        def.RewardType = 2;
        def.password = "4711";
        def.CameraPositions = new[] { Marker(5, 5) };
        def.SniperPositions = new[] { Marker(6, 6) };
        def.LaserPositions = new[] { Laser(7, new Vector3(1, 3, 1), 1, 2) };
        def.InvisibleLaserPositions = new[] { Laser(8, new Vector3(2, 2, 2), 0.5f, 1.5f) };
        def.friendPosition = Marker(3, 3);
        def.HammerPos = Marker(4, 4);
        def.Key = Marker(9, 9);
        def.PopUpDes = new[] { Marker<HintDesc>(1, 1) };
        def.PopUpDes[0].desc = "Press to push";
        def.PopUpDes[0].PushTutorialHint = true;
        // One wall text at (0, 0, 9), font size 40.
        def.TextOnWall = new[] { Marker<TextMesh>(0, 9) };
        def.TextOnWall[0].text = "4711";
        def.TextOnWall[0].fontSize = 40;
        return m;
    }

    /// <summary>The survival level at LevelDetails/SurvivalLevel: two enemies and a diamond, no wall text.</summary>
    public static StickManSpawnManager SurvivalLevel() {
        StickManSpawnManager m = Level(Constants.GAME_MODE.SURVIVAL, 1);
        // Two spots are placed: prefab 0 with health 60 at (10, 0, 10), and prefab 1 with 40 at
        // (-10, 0, 10). The diamond goes at (0, 0, 20), and TextOnWall stays unset.
        Def("LevelDetails/SurvivalLevel", Spot(0, 60, 8, 10, 10), Spot(1, 40, 4, -10, 10)).DiamondPosition = Marker(0, 20);
        return m;
    }

    /// <summary>A tank level: its music, player and enemies under the four tags, as many as given.</summary>
    public static Tank3DLevelController TankLevel(bool music, int enemies) {
        NewScene();
        // 1 for music on, 0 for off.
        PlayerPrefs.SetInt("Music", music ? 1 : 0);
        Obj("AudioSource").AddComponent<AudioSource>();
        Obj("Tank", "Player").AddComponent<HealthController>();
        string[] tags = { "Enemy", "SAM", "AirAttack", "LandTurret" };
        // Tags cycle by i % 4, so five enemies get Enemy, SAM, AirAttack, LandTurret and Enemy
        // again.
        for (int i = 0; i < enemies; i++) Obj("Enemy" + i, tags[i % 4]);
        Tank3DLevelController c = Obj("LevelController").AddComponent<Tank3DLevelController>();
        // hudscript is a non-public instance field, so it is set by reflection. If the field is
        // renamed, GetField returns null and SetValue throws.
        typeof(Tank3DLevelController).GetField("hudscript", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(c, Hud());
        return c;
    }

    /// <summary>The helicopter intro: origin, the inactive player, the level and the camera.</summary>
    public static MoveHeli HeliIntro(float originX, float originZ) {
        NewScene();
        MoveHeli heli = Obj("Helicopter").AddComponent<MoveHeli>();
        heli.origin = Obj("Origin", "Untagged", originX, 0, originZ);
        // The player starts inactive at (30, 0, 40), where GameObject.Find cannot see it.
        heli.player = Obj("Player", "Player", 30, 0, 40);
        heli.player.SetActive(false);
        heli.level = Obj("Level");
        heli.level.AddComponent<LevelSwitchHandler>();
        // The camera starts 10 units up.
        heli.cam = Obj("Camera", "MainCamera", 0, 10, 0);
        return heli;
    }

    /// <summary>
    /// The ship loadout: a saved game with gun 2 and each ship's attributes, three inactive ships,
    /// the HUD camera and both joysticks; a promo retry offers gun 3.
    /// </summary>
    public static PlayerAttributesLoader ShipLoadout(bool promo) {
        NewScene();
        // Gun 2 is saved. The loop saves index i's stability as 100 + 50i, zoom as 3 + i and
        // capacity as 5 + i, so index 2 gets 200, 5 and 7. No AirGunDamage key is written, so that
        // read gives its default 0.
        PlayerPrefs.SetInt("SelectedGun", 2);
        for (int i = 0; i < 3; i++) {
            PlayerPrefs.SetInt("AirGunStability" + i, 100 + 50 * i);
            PlayerPrefs.SetInt("AirGunZoom" + i, 3 + i);
            PlayerPrefs.SetInt("AirGunCapacity" + i, 5 + i);
        }
        Constants.retryWithPromoTank = promo;
        // The discounted weapon is id 3.
        Constants.discountedWeaponInfo = new WeaponInfo { id = 3 };
        PlayerAttributesLoader loader = Obj("Loader").AddComponent<PlayerAttributesLoader>();
        loader.Ships = new GameObject[3];
        for (int i = 0; i < 3; i++) {
            // Ships are named Ship1 to Ship3 for indices 0 to 2.
            GameObject ship = loader.Ships[i] = Obj("Ship" + (i + 1));
            ship.AddComponent<HealthController>();
            ship.AddComponent<ShipController>().forwardTorque = 10;
            // The single-joystick controller starts disabled and the ship inactive, so Program's
            // reads show what the first frame changed.
            ship.AddComponent<SingleJoyStickController>().enabled = false;
            ship.AddComponent<DoubleJoyStickController>();
            ship.SetActive(false);
        }
        Obj("HUDCamera").AddComponent<tempEvent>();
        loader.SingleJoystick = Obj("SingleJoystick");
        loader.DoubleJoystick = Obj("DoubleJoystick");
        return loader;
    }

    /// <summary>The door on its hinge, the file, the cut sound, the tutorial and the spark prefab.</summary>
    public static DoorCut Door() {
        NewScene();
        // The spark prefab is registered at particleEffects/Fire_01; Program looks for its clone.
        Resources.Put("particleEffects/Fire_01", Obj("Fire_01"));
        Obj("FileCutSound", "FileCutSound").AddComponent<AudioSource>();
        Obj("Tutorial", "CameraTutorial").AddComponent<tutorialScripts>().fileHint = Obj("FileHint");
        // The File needs a Collider, since Hit hands that Collider to the door.
        Obj("File", "File").AddComponent<Collider>();
        GameObject door = Obj("Door");
        door.AddComponent<HingeJoint>();
        // The door starts with every axis frozen.
        door.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        // Three cuts remain at the start.
        Constants.FileCutRemains = 3;
        return door.AddComponent<DoorCut>();
    }

    public static MineItemScript Mine() {
        NewScene();
        GameObject g = Obj("PooledMine");
        g.AddComponent<Renderer>();
        g.AddComponent<Collider>();
        MineItemScript mine = g.AddComponent<MineItemScript>();
        // particles is the ParticleEmitter on the mine's own object.
        mine.particles = g.AddComponent<ParticleEmitter>();
        return mine;
    }

    /// <summary>The gun with its effects at (0, 1, 0), and an enemy at (5, 0, 5).</summary>
    public static PlayerShooting Gun() {
        NewScene();
        GameObject g = Obj("Gun", "Untagged", 0, 1, 0);
        g.AddComponent<ParticleSystem>();
        g.AddComponent<LineRenderer>();
        g.AddComponent<AudioSource>();
        g.AddComponent<Light>();
        // The target is tagged Enemy and stands at (5, 0, 5).
        Obj("Target", "Enemy", 5, 0, 5);
        return g.AddComponent<PlayerShooting>();
    }

    public static UpsightAdmanager Ads() {
        NewScene();
        UpsightAdmanager ads = Obj("AdManager").AddComponent<UpsightAdmanager>();
        ads.androidAppToken = "android-token";
        ads.androidAppSecret = "android-secret";
        ads.iosAppToken = "ios-token";
        ads.iosAppSecret = "ios-secret";
        return ads;
    }
}
