/*
 * Walks through a run of scenes in turn. Each section asks Scenes to build one and plays frames
 * with Time.PlayFrame or Scenes.Play. It then acts on the scripts with direct calls, SendMessage
 * or simulated collisions, and prints the resulting fields and components through Say. Every
 * builder starts by destroying the previous scene's tagged objects. Reads come after at least one
 * frame, so the scripts have had a frame to act. Where a section reads before and after a frame,
 * the difference is what the print shows.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays each script's scene on the stand-in engine and prints what the scripts did.
/// </summary>
public static class Program {
    /// <summary>
    /// Marks each printed line with a leading "&gt; " so it stands apart from other console output.
    /// </summary>
    static void Say(string line) { Console.WriteLine("> " + line); }

    /// <summary>
    /// GameObject.Find matches by name and, in Unity, only among active objects, so an inactive
    /// target yields null and the read after it throws.
    /// </summary>
    static GameObject Find(string name) { return GameObject.Find(name); }

    public static void Main() {
        Say("Prison escape level 3");
        // Level 3 makes Scenes register the layout at LevelDetails_EscapePlan/Lvl3 and set
        // Constants.Selected_Level to 3.
        StickManSpawnManager m = Scenes.EscapeLevel(3);
        // One 0.02 s frame lets the scene's scripts run once before anything is read.
        Time.PlayFrame(0.02f);
        // Visits each Enemy-tagged object. An enemy without GuardAlertbyPrisonerAI gives a null
        // alert, and one without a route has null points, so the printed line tests both before
        // reading them.
        foreach (GameObject e in GameObject.FindGameObjectsWithTag("Enemy")) {
            AIController ai = e.GetComponent<AIController>();
            GuardAlertbyPrisonerAI alert = e.GetComponent<GuardAlertbyPrisonerAI>();
            EnemyPetrol petrol = e.GetComponent<EnemyPetrol>();
            Say(e.name + " at " + e.transform.position + ": health " + e.GetComponent<HealthController>().health
                + ", hit damage " + e.GetComponent<AttackAnimationEventReciever>().weapon.hitDamage + ", bullet damage " + ai.bullet_damage
                + ", has key " + ai.have_key + ", target " + ai.PrimaryTarget_Tag + ", angry " + e.GetComponent<Animator>().GetBool("IsAngry")
                + (alert ? ", alert guard " + alert.id + " reports to " + string.Join(",", alert.guardIDs) : "")
                + (petrol.points != null ? ", patrols " + petrol.points.Length + " points" : ""));
        }
        // Copies made by Instantiate carry Unity's "(Clone)" suffix, which is why they are looked
        // up under that name.
        Say("CCTV camera at " + Find("CCTV(Clone)").transform.position + ", sniper at " + Find("Sniper(Clone)").transform.position);
        GameObject laser = Find("Laser(Clone)"), invisible = Find("InvisibleLaser(Clone)");
        // Prints both lasers so their scales and blink times can be checked against the markers
        // Scenes placed: (1, 3, 1) on 1 s off 2 s, and (2, 2, 2) on 0.5 s off 1.5 s.
        foreach (GameObject l in new[] { laser, invisible })
            Say(l.name + " scale " + l.transform.localScale + ", on " + l.GetComponent<DoneLaserBlinking>().onTime + " s, off " + l.GetComponent<DoneLaserBlinking>().offTime + " s");
        Say("friend at " + Find("Friend(Clone)").transform.position + ", hammer at " + Find("Hammer(Clone)").transform.position
            + ", key at " + Find("Key(Clone)").transform.position);
        // PopUpDes[0] here is the manager's own Hint object from Scenes.Level, not the def's
        // marker.
        Say("hint active " + m.PopUpDes[0].IsAcTive + ": " + m.PopUpDes[0].desc + "; wall text " + Find("WallText(Clone)").GetComponent<TextMesh>().text);
        Say("HUD mission text:\n" + m.HUDscript.missionText.text);
        // Constants.Password is shared static state, so it holds whatever was last stored there.
        Say("player at " + Find("Player").transform.position + ", checkpoint at " + m.escapeCheckPoint.transform.position
            + " with reward " + m.escapeCheckPoint.GetComponent<EnableEscapeCheckPointType>().CheckPointType + ", password " + Constants.Password);
        // Scenes.Level builds the Player with its NavMeshAgent disabled; reading it on either side
        // of a second frame shows whether that frame turned it on.
        Say("NavMeshAgent enabled before the fixed update: " + Find("Player").GetComponent<NavMeshAgent>().enabled);
        Time.PlayFrame(0.02f);
        Say("NavMeshAgent enabled after it: " + Find("Player").GetComponent<NavMeshAgent>().enabled);
        // EnableEnemies is called directly, then the count is of Enemy-tagged objects whose
        // AIController has isEnabled set.
        m.EnableEnemies();
        Say("enemies enabled: " + GameObject.FindGameObjectsWithTag("Enemy").Count(e => e.GetComponent<AIController>().isEnabled));

        Say("Survival level");
        // Building the survival scene replaces m and sets the mode to SURVIVAL with level 1.
        m = Scenes.SurvivalLevel();
        Time.PlayFrame(0.02f);
        Say("enemies spawned: " + string.Join(", ", GameObject.FindGameObjectsWithTag("Enemy").Select(e => e.name + " health " + e.GetComponent<HealthController>().health)));
        // The def places the diamond marker at (0, 0, 20); activeSelf shows whether the checkpoint
        // and arrow were left on.
        Say("diamond at " + Find("Diamond(Clone)").transform.position + " (no wall text); checkpoint shown " + m.escapeCheckPoint.activeSelf
            + ", guiding arrow shown " + m.guidingArrow.activeSelf);

        Say("Tank level");
        // True then false: Scenes.TankLevel saves Music as 1 or 0, the key
        // PreferenceManager.getMusicStatus reads with a default of 1.
        foreach (bool music in new[] { true, false }) {
            Tank3DLevelController tank = Scenes.TankLevel(music, 5);
            // Plays two 0.0625 s frames: t runs 0 and 0.0625, then 0.125 is not below 0.125.
            Scenes.Play(0.125f);
            Say("music saved " + music + ": playing " + Find("AudioSource").GetComponent<AudioSource>().isPlaying + "; enemies " + tank.TotalEnemies);
            if (music) {
                // Five EnemyDied messages, one per enemy built, though those enemies are spread
                // over four tags.
                for (int i = 0; i < 5; i++) tank.gameObject.SendMessage("EnemyDied");
                Say("after 5 EnemyDied: remaining " + tank.RemainingEnemies() + ", level complete shown " + Find("LevelComplete").activeSelf);
            } else {
                // Only the music-off run sends PlayerDied, so each panel is tested in its own run.
                tank.gameObject.SendMessage("PlayerDied");
                Say("after PlayerDied: game over shown " + Find("GameOver").activeSelf);
            }
        }

        Say("Helicopter intro, origin at (100, 0, -50)");
        // Origin at x 100, z -50; the player waits inactive at (30, 0, 40).
        MoveHeli heli = Scenes.HeliIntro(100, -50);
        GameObject player = heli.player, level = heli.level, cam = heli.cam;
        Time.PlayFrame(0.0625f);
        // Offset and heading are taken in the xz plane. The radius is sqrt(x² + z²), and a dot
        // near 0 means the heading is perpendicular to the offset, that is, tangent to a circle
        // round the origin.
        Vector3 offset = heli.transform.position - heli.origin.transform.position, forward = heli.transform.forward;
        Say("circling at " + heli.transform.position + ", " + Math.Sqrt(offset.x * offset.x + offset.z * offset.z).ToString("F1")
            + " from origin, heading " + forward + " across the offset (dot " + (offset.x * forward.x + offset.z * forward.z).ToString("F2") + ")");
        // 650 frames of 0.0625 s, 40.625 s in all; the sums stay exact because 0.0625 is a power
        // of two.
        Scenes.Play(650 * 0.0625f);
        // Then 48 more frames, 3 s, before the position is read.
        Scenes.Play(3);
        Say("flown beside the player: " + heli.transform.position);
        // Then 96 frames, 6 s. The !heli test is true once the MoveHeli component is destroyed,
        // through Unity's overloaded bool conversion.
        Scenes.Play(6);
        Say("camera lowered to y " + cam.transform.position.y.ToString("F1") + ", player active " + player.activeSelf
            + ", level moving " + level.GetComponent<LevelSwitchHandler>().isMoving + ", helicopter gone " + !heli);

        Say("Ship loadout");
        // False then true: Scenes.ShipLoadout copies the flag to Constants.retryWithPromoTank and
        // sets the discounted weapon to id 3.
        foreach (bool promo in new[] { false, true }) {
            PlayerAttributesLoader loader = Scenes.ShipLoadout(promo);
            Time.PlayFrame(0.02f);
            // First throws InvalidOperationException if no ship is active.
            GameObject ship = loader.Ships.First(s => s.activeSelf);
            Say("promo retry " + promo + ": " + ship.name + ", health " + ship.GetComponent<HealthController>().health
                + ", rate of fire " + Find("HUDCamera").GetComponent<tempEvent>().rateOfFire + ", torque " + ship.GetComponent<ShipController>().forwardTorque
                + ", single joystick " + ship.GetComponent<SingleJoyStickController>().enabled + " " + loader.SingleJoystick.activeSelf);
        }

        Say("Door cut");
        DoorCut door = Scenes.Door();
        // A half-second frame before the cuts, with FileCutRemains set to 3 by Scenes.Door.
        Time.PlayFrame(0.5f);
        // Two hits at the same contact point, each sent as OnCollisionEnter carrying the File's
        // Collider.
        Scenes.Hit(door.gameObject, Find("File"), new Vector3(1, 2, 0));
        Scenes.Hit(door.gameObject, Find("File"), new Vector3(1, 2, 0));
        Say("sparks at " + Find("Fire_01(Clone)").transform.position + ", sound " + Find("FileCutSound").GetComponent<AudioSource>().isPlaying
            + ", cuts left " + Constants.FileCutRemains + ", tutorial hint shown " + Find("Tutorial").GetComponent<tutorialScripts>().fileHint.activeSelf + ", hinge " + (bool)door.GetComponent<HingeJoint>());
        // Four 0.5 s frames, 2 s, before the constraints are read and a third hit is sent.
        Scenes.Play(2, 0.5f);
        Scenes.Hit(door.gameObject, Find("File"), new Vector3(1, 2, 0));
        Say("door constraints after 2 s: " + door.GetComponent<Rigidbody>().constraints + ", cuts left after another hit " + Constants.FileCutRemains);

        Say("Mine");
        MineItemScript mine = Scenes.Mine();
        // Subscribes to the static OnMineRecycled event before the first frame; the handler stays
        // attached for the rest of the run.
        MineItemScript.OnMineRecycled += (row, col) => Say("OnMineRecycled row " + row + " col " + col);
        Time.PlayFrame(0.5f);
        // Spawns the mine and recycles it at once, so the print shows its state right after
        // recycling.
        mine.onSpawn(2, 3, 25, new Vector3(4, 0, 6));
        mine.onRecycle();
        Say(mine.name + " at " + mine.transform.position + ": shown " + mine.renderer.enabled + ", particles " + mine.particles.emit);
        // Three 0.5 s frames, then whether the mine's object is inactive.
        Scenes.Play(1.5f, 0.5f);
        Say("particles " + mine.particles.emit + ", in the pool " + !mine.gameObject.activeSelf);
        // Reactivated so the simple recycle starts from an active object as the first recycle did.
        mine.gameObject.SetActive(true);
        mine.onSimpleRecycle();
        Time.PlayFrame(0.5f);
        Say("simple recycle: in the pool " + !mine.gameObject.activeSelf);

        Say("Gun");
        PlayerShooting gun = Scenes.Gun();
        Time.PlayFrame(0.02f);
        // Shoots from the gun at (0, 1, 0) toward the Target at (5, 0, 5).
        gun.Shoot(Find("Target"));
        LineRenderer line = gun.GetComponent<LineRenderer>();
        Say("particles " + gun.GetComponent<ParticleSystem>().isPlaying + ", light " + gun.GetComponent<Light>().enabled + ", sound " + gun.GetComponent<AudioSource>().isPlaying + ", line " + line.enabled + " from " + line.GetPosition(0) + " to " + line.GetPosition(1));
        // The line and light are read again after one and then two more 0.02 s frames.
        Time.PlayFrame(0.02f);
        Say("after 0.02 s line " + line.enabled);
        Time.PlayFrame(0.02f);
        Say("after 0.04 s line " + line.enabled + ", light " + gun.GetComponent<Light>().enabled);

        Say("Ads");
        UpsightAdmanager ads = Scenes.Ads();
        Time.PlayFrame(0.02f);
        // Pause then resume, delivered as OnApplicationPause messages.
        ads.gameObject.SendMessage("OnApplicationPause", true);
        ads.gameObject.SendMessage("OnApplicationPause", false);
        // Requests content for the level_complete placement.
        ads.SendContentRequest("level_complete");
    }
}
