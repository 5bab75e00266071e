/*
 * Builds each example scene, plays frames on the stub engine and checks what the scripts did:
 * escape and survival level spawning, tank win and loss, the helicopter intro, the ship loadout,
 * door cutting, mine recycling, shot effects and the ad SDK calls. Log captures what Debug.Log
 * prints during an action, and Enemies finds the active Enemy-tagged objects in spawn order. Every
 * test shares the static scene list and script state, so the assembly attribute runs them one at a
 * time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test for each thing the scripts do, through the scripts as the example's scenes join them.</summary>
public class ScriptTests {
    /// <summary>
    /// The stub's Debug.Log writes to Console, so swapping Console.Out captures it; finally
    /// restores the console even when the action throws.
    /// </summary>
    internal static string Log(Action act) {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try { act(); } finally { Console.SetOut(console); }
        return log.ToString();
    }

    /// <summary>
    /// Inactive objects are left out, and the order is the scene list's insertion order, which the
    /// index-based asserts rely on.
    /// </summary>
    internal static GameObject[] Enemies() { return GameObject.FindGameObjectsWithTag("Enemy"); }

    [Fact]
    public void EscapeLevelSpawnsItsDef() {
        StickManSpawnManager m = Scenes.EscapeLevel(3);
        string log = Log(() => Time.PlayFrame(0.02f));
        Assert.Contains("design Mission3:Start", log);
        Assert.Equal(new float[] { 100, 50, 80 }, Enemies().Select(e => e.GetComponent<HealthController>().health));
        Assert.Equal(new float[] { 10, 5, 20 }, Enemies().Select(e => e.GetComponent<AttackAnimationEventReciever>().weapon.hitDamage));
        // The values land only on the clones; the prefab's own health stays 0.
        Assert.Equal(0, m.enemyPrefabs[0].GetComponent<HealthController>().health);
        Assert.Equal(new[] { 3 }, Enemies()[0].GetComponent<GuardAlertbyPrisonerAI>().guardIDs);
        Assert.True(Enemies()[1].GetComponent<Animator>().GetBool("IsAngry"));
        Assert.Equal(2, Enemies()[2].GetComponent<EnemyPetrol>().points.Length);
        Assert.Equal("Player", Enemies()[0].GetComponent<AIController>().PrimaryTarget_Tag);
        Assert.Equal(3, GameObject.Find("Laser(Clone)").transform.localScale.y);
        Assert.Equal(1.5f, GameObject.Find("InvisibleLaser(Clone)").GetComponent<DoneLaserBlinking>().offTime);
        Assert.Equal("4711", GameObject.Find("WallText(Clone)").GetComponent<TextMesh>().text);
        Assert.Equal(9, GameObject.Find("Key(Clone)").transform.position.x);
        Assert.True(m.PopUpDes[0].PushTutorialHint);
        // Wrapping keeps every mission text line between 1 and 35 characters.
        Assert.All(m.HUDscript.missionText.text.Split('\n'), line => Assert.InRange(line.Length, 1, 35));
        Assert.Equal(40, m.escapeCheckPoint.transform.position.x);
        Assert.Equal(2, m.escapeCheckPoint.GetComponent<EnableEscapeCheckPointType>().CheckPointType);
        Assert.True(m.guidingArrow.activeSelf);
        // The player's NavMeshAgent is checked only after a second frame.
        Time.PlayFrame(0.02f);
        Assert.True(GameObject.Find("Player").GetComponent<NavMeshAgent>().enabled);
        m.EnableEnemies();
        Assert.All(Enemies(), e => Assert.True(e.GetComponent<AIController>().isEnabled));
    }

    [Fact]
    public void SurvivalLevelSpawnsItsEnemiesAndHidesTheCheckpoint() {
        StickManSpawnManager m = Scenes.SurvivalLevel();
        Time.PlayFrame(0.02f);
        Assert.Equal(new float[] { 60, 40 }, Enemies().Select(e => e.GetComponent<HealthController>().health));
        Assert.Equal(1.2f, GameObject.Find("Diamond(Clone)").transform.position.y);
        // Unlike the escape level, where the arrow shows, survival hides both the checkpoint and
        // the arrow.
        Assert.False(m.escapeCheckPoint.activeSelf);
        Assert.False(m.guidingArrow.activeSelf);
    }

    [Fact]
    public void TankLevelCompletesOnTheLastEnemyAndEndsOnPlayerDeath() {
        Tank3DLevelController tank = Scenes.TankLevel(true, 5);
        Scenes.Play(0.125f);
        Assert.True(GameObject.Find("AudioSource").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(5, tank.TotalEnemies);
        // Four deaths of five leave the level running; the fifth shows LevelComplete.
        for (int i = 0; i < 4; i++) tank.gameObject.SendMessage("EnemyDied");
        Assert.Null(GameObject.Find("LevelComplete"));
        tank.gameObject.SendMessage("EnemyDied");
        Assert.NotNull(GameObject.Find("LevelComplete"));

        // A fresh scene with the flag false: no music plays, and a player death shows GameOver.
        tank = Scenes.TankLevel(false, 5);
        Scenes.Play(0.125f);
        Assert.False(GameObject.Find("AudioSource").GetComponent<AudioSource>().isPlaying);
        tank.gameObject.SendMessage("PlayerDied");
        Assert.NotNull(GameObject.Find("GameOver"));
    }

    [Fact]
    public void HelicopterCirclesOriginThenHandsOver() {
        MoveHeli heli = Scenes.HeliIntro(100, -50);
        GameObject player = heli.player, level = heli.level;
        Time.PlayFrame(0.0625f);
        Vector3 offset = heli.transform.position - heli.origin.transform.position, forward = heli.transform.forward;
        // After one 0.0625 s frame the helicopter is 65 units, to 2 decimals, from its origin in
        // the x-z plane.
        Assert.Equal(65, Math.Sqrt(offset.x * offset.x + offset.z * offset.z), 2);
        // A dot product near 0 means its heading is at right angles to the radius, that is, along
        // the circle.
        Assert.Equal(0, offset.x * forward.x + offset.z * forward.z, 3);
        // 650 × 0.0625 + 3 = 43.625 seconds of further play bring it to x = 25.
        Scenes.Play(650 * 0.0625f + 3);
        Assert.Equal(25, heli.transform.position.x, 3);
        Scenes.Play(6);
        Assert.Equal(-15, heli.cam.transform.position.y, 3);
        Assert.True(player.activeSelf);
        Assert.True(level.GetComponent<LevelSwitchHandler>().isMoving);
        // The stub's bool conversion gives false once the helicopter object has been destroyed.
        Assert.False(heli);
    }

    internal static GameObject LoadShip(bool promo) {
        PlayerAttributesLoader loader = Scenes.ShipLoadout(promo);
        Time.PlayFrame(0.02f);
        // Single throws unless exactly one ship is left active after the frame.
        return loader.Ships.Single(s => s.activeSelf);
    }

    [Fact]
    public void ShipLoadoutAppliesTheSavedShip() {
        GameObject ship = LoadShip(false);
        Assert.Equal("Ship2", ship.name);
        Assert.Equal(150, ship.GetComponent<HealthController>().health);
        Assert.Equal(4, GameObject.Find("HUDCamera").GetComponent<tempEvent>().rateOfFire);
        Assert.Equal(16, ship.GetComponent<ShipController>().forwardTorque);
        Assert.True(ship.GetComponent<SingleJoyStickController>().enabled);
        Assert.False(ship.GetComponent<DoubleJoyStickController>().enabled);
        Assert.Null(GameObject.Find("DoubleJoystick"));
    }

    [Fact]
    public void FileCutsTheDoor() {
        DoorCut door = Scenes.Door();
        Time.PlayFrame(0.5f);
        Scenes.Hit(door.gameObject, GameObject.Find("File"), new Vector3(1, 2, 0));
        Assert.Equal(2, GameObject.Find("Fire_01(Clone)").transform.position.y);
        Assert.True(GameObject.Find("FileCutSound").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(2, Constants.FileCutRemains);
        Assert.Null(GameObject.Find("FileHint"));
        // The hinge is destroyed on the first cut, so the stub's bool conversion gives false.
        Assert.False(door.GetComponent<HingeJoint>());
        // The body stays frozen for a while after the cut and is freed one frame later.
        Scenes.Play(1.5f, 0.5f);
        Assert.Equal(RigidbodyConstraints.FreezeAll, door.GetComponent<Rigidbody>().constraints);
        Time.PlayFrame(0.5f);
        Assert.Equal(RigidbodyConstraints.None, door.GetComponent<Rigidbody>().constraints);
    }

    [Fact]
    public void MineIsRecycledAfterItsParticles() {
        MineItemScript mine = Scenes.Mine();
        int[] cell = null;
        Action<int, int> recycled = (row, col) => cell = new[] { row, col };
        MineItemScript.OnMineRecycled += recycled;
        Time.PlayFrame(0.5f);
        mine.onSpawn(2, 3, 25, new Vector3(4, 0, 6));
        mine.onRecycle();
        Assert.False(mine.renderer.enabled);
        Assert.True(mine.particles.emit);
        // One second later the particles are still running, so no recycle has been reported yet.
        Scenes.Play(1, 0.5f);
        Assert.Null(cell);
        Time.PlayFrame(0.5f);
        // The event reports the row and column given to onSpawn, 2 and 3.
        Assert.Equal(new[] { 2, 3 }, cell);
        Assert.False(mine.particles.emit);
        Assert.False(mine.gameObject.activeSelf);
        mine.gameObject.SetActive(true);
        cell = null;
        mine.onSimpleRecycle();
        Time.PlayFrame(0.5f);
        // Unhooked before the asserts so a failure cannot leave a handler on the static event for
        // later tests.
        MineItemScript.OnMineRecycled -= recycled;
        Assert.NotNull(cell);
        Assert.False(mine.gameObject.activeSelf);
    }

    [Fact]
    public void ShotShowsItsEffectsBriefly() {
        PlayerShooting gun = Scenes.Gun();
        Time.PlayFrame(0.02f);
        gun.Shoot(GameObject.Find("Target"));
        LineRenderer line = gun.GetComponent<LineRenderer>();
        Assert.True(gun.GetComponent<ParticleSystem>().isPlaying);
        Assert.True(line.enabled);
        Assert.Equal(1, line.GetPosition(0).y);
        // The line runs from the gun at height 1 to the target at (5, 1, 5).
        Assert.Equal(new[] { 5f, 1f, 5f }, new[] { line.GetPosition(1).x, line.GetPosition(1).y, line.GetPosition(1).z });
        Time.PlayFrame(0.02f);
        Assert.True(line.enabled);
        // The line and light stay on through one more frame and are off after the second.
        Time.PlayFrame(0.02f);
        Assert.False(line.enabled);
        Assert.False(gun.GetComponent<Light>().enabled);
    }

    [Fact]
    public void AdSessionOpensAndRequestsContent() {
        UpsightAdmanager ads = Scenes.Ads();
        // Exact match: the first frame logs init with the platform's keys, then requestAppOpen,
        // and nothing else.
        Assert.Equal("Upsight.init token=android-token secret=android-secret\nUpsight.requestAppOpen\n", Log(() => Time.PlayFrame(0.02f)));
        // Pausing logs nothing; only resuming requests an app open again.
        Assert.Equal("", Log(() => ads.gameObject.SendMessage("OnApplicationPause", true)));
        Assert.Contains("requestAppOpen", Log(() => ads.gameObject.SendMessage("OnApplicationPause", false)));
        Assert.Contains("placement=level_complete", Log(() => ads.SendContentRequest("level_complete")));
    }
}
