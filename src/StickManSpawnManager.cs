/*
 * Start clears the session flags in Constants and picks one of two build coroutines by game mode.
 * Each coroutine loads a StickManSpawnDef from Resources into the shared def field, then sets the
 * camera angle and mission text. It spawns enemies and calls SetPositions, waits one fixed update,
 * and then enables the player's NavMeshAgent. Every placement method reads def, so def must be
 * loaded before they run. Most of them instantiate a prefab field at a def Transform and copy its
 * position and rotation. Spawned enemies are collected so EnableEnemies can switch their AI on
 * later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Builds a level from a StickManSpawnDef asset: escape and riot levels get enemies, cameras,
/// snipers and lasers, while survival gets its enemies and the shared item and hint placement.
/// </summary>
public class StickManSpawnManager : MonoBehaviour {

    /// <summary>
    /// Only the escape and riot path places these; a null CCTVCamera or Sniper makes that placement
    /// step do nothing.
    /// </summary>
    public GameObject CCTVCamera,
    Sniper,
    LaserFence,
    InvisibleLaserFence;

    /// <summary>
    /// Scene hint objects that SetPositions overwrites by index from def.PopUpDes, so this array
    /// needs at least as many entries as the def's.
    /// </summary>
    public HintDesc[] PopUpDes;

    public GameObject[] enemyPrefabs;
    public GameObject friendPrefab;
    public HudScript HUDscript;
    public StickManSpawnDef def;

    public GameObject escapeCheckPoint;

    public GameObject guidingArrow;

    /// <summary>
    /// Filled only in EscapeAndRiotLevels, with the level description passed through
    /// Constants.ResolveTextSize with 35.
    /// </summary>
    public string missionstring;

    /// <summary>
    /// When true, Start overwrites Constants.Selected_Level with selectedLevel, which then picks
    /// the escape level asset.
    /// </summary>
    public bool isDevMode = false;

    public GameObject Hammer,
                      Wrench,
                      File,
                      GameComp,
                      KeyPrefab, MainSwitch,
                      TelePort, PlayerCamera, TextMeshOnWall, computerRoom, GasCylinder, TimeBomb, Diamond, Card;

    public int selectedLevel = 1;
    /// <summary>
    /// Every enemy made by spawnEnemies, in spawn order, so EnableEnemies can reach them.
    /// </summary>
    List<GameObject> enemyObjects = new List<GameObject>();

    /// <summary>
    /// These static Constants flags are reset before anything is built, so key, card, kill and door
    /// state left by an earlier level does not carry over. FileCutRemains restarts at 3.
    /// </summary>
    void Start() {
        Constants.GuardKeyLevel = false;
        Constants.KeyEquipped = false;
        Constants.enemieskilledinSession = 0;
        Constants.CardEquiped=false;
        Constants.firsttimedoorunlocked = false;
        if (isDevMode) {
            Constants.Selected_Level = selectedLevel;
        }
        Constants.ColorChangedVariable = true;
        Constants.InDoorCollider = false;
        Constants.FileCutRemains = 3;

        // Any mode other than SURVIVAL takes the else branch.
        if (Constants.SelectedGameMode == Constants.GAME_MODE.SURVIVAL) {
            StartCoroutine("Survival");
        } else {
            StartCoroutine("EscapeAndRiotLevels");
        }

    }

    /// <summary>
    /// The angle is written to Constants before the camera's setCamAngle is called, because that
    /// call takes no argument.
    /// </summary>
    void setCamAngle(StickManSpawnDef def) {
        Constants.SelectedCamAngle = def.CameraAngle;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraSecondOption>().setCamAngle();

    }

    void SetFriendPosition() {

        // Unity's object truth test: with no friend marker in the def, no friend is created.
        if (def.friendPosition) {
            GameObject friend = (GameObject)Instantiate(friendPrefab);
            friend.transform.position = def.friendPosition.transform.position;
            friend.transform.rotation = def.friendPosition.transform.rotation;
        }
    }


    /// <summary>
    /// Survival always loads the one SurvivalLevel asset, whatever Selected_Level holds.
    /// </summary>
    IEnumerator Survival() {
        def = (StickManSpawnDef)Resources.Load("LevelDetails/SurvivalLevel", typeof(StickManSpawnDef));
        setCamAngle(def);
        HUDscript.setMissionDetailText(def.levelDescription.ToString());
        // SurvivalSpawning spawns before its first yield, so the enemies already exist when
        // SetPositions runs on the next line.
        StartCoroutine("SurvivalSpawning");

        SetPositions();

        GameObject player = GameObject.FindGameObjectWithTag(Constants.TAG_PLAYER_POSITION);
        // The player is found before the wait, and its agent is enabled only after SetPositions
        // has moved it and one fixed update has passed.
        yield return new WaitForFixedUpdate();

        player.GetComponentInChildren<NavMeshAgent>().enabled = true;
    }

    IEnumerator SurvivalSpawning() {
        spawnEnemies(enemyPrefabs);
        yield break;
    }

    /// <summary>
    /// Public entry that copies level settings into Constants and the HUD, and moves the player
    /// camera, hints, player and escape checkpoint onto the def's transforms. It then creates each
    /// optional item whose marker is assigned. Both coroutines call it after enemies are spawned.
    /// </summary>
    public void SetPositions() {
        Constants.finalroom = def.finalDestRoomNo;
        HUDscript.timeToComplete = def.levelDuration;
        Constants.Password = def.password;
        Constants.GuardKeyLevel = def.GuardKeyLevel;

        if (def.PlayerCamPos != null) {
            PlayerCamera.transform.localPosition = def.PlayerCamPos.localPosition;
            PlayerCamera.transform.localRotation = def.PlayerCamPos.localRotation;

        }
        if (def.PopUpDes != null) {
            // Copies hint fields index by index and marks each hint active. For example, a def
            // with 2 hints fills PopUpDes[0] and [1] and leaves later scene hints unchanged.
            for (int i = 0; i < def.PopUpDes.Length; i++) {
                PopUpDes[i].IsAcTive = true;
                PopUpDes[i].gameObject.transform.position = def.PopUpDes[i].gameObject.transform.position;
                PopUpDes[i].gameObject.transform.rotation = def.PopUpDes[i].gameObject.transform.rotation;
                PopUpDes[i].desc = def.PopUpDes[i].desc;
                PopUpDes[i].CameraTutorialHint = def.PopUpDes[i].CameraTutorialHint;
                PopUpDes[i].ToiletTutorialHint = def.PopUpDes[i].ToiletTutorialHint;
                PopUpDes[i].OpenSafeHint = def.PopUpDes[i].OpenSafeHint;
                PopUpDes[i].PushTutorialHint = def.PopUpDes[i].PushTutorialHint;
                PopUpDes[i].enemiesNeedtokilled = def.PopUpDes[i].enemiesNeedtokilled;
                PopUpDes[i].movingpartnerhint = def.PopUpDes[i].movingpartnerhint;
                PopUpDes[i].InfoHint = def.PopUpDes[i].InfoHint;
            }
        }

        // Player placement has no null check, so every level asset needs playerPosition set.
        GameObject player = GameObject.FindGameObjectWithTag(Constants.TAG_PLAYER_POSITION);
        player.transform.position = def.playerPosition.position;
        player.transform.rotation = def.playerPosition.rotation;
        // The escape branch moves the checkpoint and sets its type but leaves its active state
        // alone. Other levels deactivate both the checkpoint and the guiding arrow.
        if (def.isEscapeLevel) {
            // "WE ARE IN ESCAPE MODE SO LETS SPAWN THOSE ESCAPE RELATED THIGNS NOW"
            escapeCheckPoint.transform.position = def.EscapeCheckPint.position;
            escapeCheckPoint.transform.rotation = def.EscapeCheckPint.rotation;
            escapeCheckPoint.GetComponent<EnableEscapeCheckPointType>().CheckPointType = def.RewardType;
        } else {
            guidingArrow.SetActive(false);
            escapeCheckPoint.SetActive(false);
        }

        // From here on, each item is independent: an unassigned marker skips that item, and an
        // assigned one creates exactly one instance.
        if (def.HammerPos) {
            // Instantiate the hammer here
            GameObject Myhammer = (GameObject)Instantiate(Hammer);
            Myhammer.transform.position = def.HammerPos.position;
            Myhammer.transform.rotation = def.HammerPos.rotation;
        }
        if (def.WrenchPos) {
            // Instantiate the wrench here
            GameObject MyWrench = (GameObject)Instantiate(Wrench);
            MyWrench.transform.position = def.WrenchPos.position;
            MyWrench.transform.rotation = def.WrenchPos.rotation;
        }

        if (def.File) {
            // Instantiate the file here
            GameObject Myfile = (GameObject)Instantiate(File);
            Myfile.transform.position = def.File.position;
            Myfile.transform.rotation = def.File.rotation;
        }
        if (def.GameCompleteObject) {
            // Instantiate the game complete trigger object'
            GameObject GameCompleteObject = (GameObject)Instantiate(GameComp);
            GameCompleteObject.transform.position = def.GameCompleteObject.position;
            GameCompleteObject.transform.rotation = def.GameCompleteObject.rotation;
        }
        if (def.Key) {
            GameObject Key = (GameObject)Instantiate(KeyPrefab);
            Key.transform.position = def.Key.position;
            Key.transform.rotation = def.Key.rotation;
        }
        if (def.MainSwitch) {
            GameObject MainSW = (GameObject)Instantiate(MainSwitch);
            MainSW.transform.position = def.MainSwitch.position;
            MainSW.transform.rotation = def.MainSwitch.rotation;
        }

        if (def.TelePort) {
            GameObject teleport = (GameObject)Instantiate(TelePort);
            teleport.transform.position = def.TelePort.position;
            teleport.transform.rotation = def.TelePort.rotation;
        }

        if (def.CardPosition) {
            GameObject MyCard = (GameObject)Instantiate(Card);
            MyCard.transform.position = def.CardPosition.position;
            MyCard.transform.rotation = def.CardPosition.rotation;
        }

        // Creates one wall text per entry, taking the text and font size from that entry.
        if (def.TextOnWall != null) {
            for (int i = 0; i < def.TextOnWall.Length; i++) {
                GameObject wallText = (GameObject)Instantiate(TextMeshOnWall);
                wallText.transform.position = def.TextOnWall[i].gameObject.transform.position;
                wallText.transform.rotation = def.TextOnWall[i].gameObject.transform.rotation;
                wallText.GetComponent<TextMesh>().text = def.TextOnWall[i].text;
                wallText.GetComponent<TextMesh>().fontSize = def.TextOnWall[i].fontSize;
            }
        }
        if (def.ComputerRoomPos != null) {
            GameObject compRoom = (GameObject)Instantiate(computerRoom);
            compRoom.transform.position = def.ComputerRoomPos.position;
            compRoom.transform.rotation = def.ComputerRoomPos.rotation;
        }
        if (def.GasCylinder != null) {
            GameObject GasCylindr = (GameObject)Instantiate(GasCylinder);
            GasCylindr.transform.position = def.GasCylinder.position;
            GasCylindr.transform.rotation = def.GasCylinder.rotation;
        }

        if (def.TimeBomb != null) {
            GameObject bmb = (GameObject)Instantiate(TimeBomb);
            bmb.transform.position = def.TimeBomb.position;
            bmb.transform.rotation = def.TimeBomb.rotation;
        }
        if (def.DiamondPosition != null) {
            GameObject diamond = (GameObject)Instantiate(Diamond);
            // The diamond sits 1.2 units above its marker, while the other items sit exactly on
            // theirs.
            diamond.transform.position = def.DiamondPosition.position + new Vector3(0, 1.2f, 0);
            diamond.transform.rotation = def.DiamondPosition.rotation;
        }
    }
    /// <summary>
    /// The level number picks the asset: Selected_Level 4 loads LevelDetails_EscapePlan/Lvl4. The
    /// analytics start events are logged before the asset is loaded.
    /// </summary>
    IEnumerator EscapeAndRiotLevels() {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + Constants.Selected_Level + ":Start");
        SingeltonBase<GAManager>.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "Bank", "LevelStart", "Level" + Constants.Selected_Level, 0);

        def = (StickManSpawnDef)Resources.Load("LevelDetails_EscapePlan/Lvl" + Constants.Selected_Level, typeof(StickManSpawnDef));
        // Enemies are created before the camera, hazards, friend and SetPositions.
        spawnEnemies(enemyPrefabs);
        setCamAngle(def);
        setCCTVCameras();
        setSnipers();
        setLaserFencePositions();
        setInvisibleLaserFencePositions();

        missionstring = Constants.ResolveTextSize(def.levelDescription.ToString(), 35);
        HUDscript.setMissionDetailText(missionstring);
        SetFriendPosition();
        SetPositions();

        GameObject player = GameObject.FindGameObjectWithTag(Constants.TAG_PLAYER_POSITION);
        yield return new WaitForFixedUpdate();

        player.GetComponentInChildren<NavMeshAgent>().enabled = true;
    }

    /// <summary>
    /// Nothing is placed unless both the def list and the prefab are set, and the created cameras
    /// are not kept anywhere.
    /// </summary>
    void setCCTVCameras() {
        if (def.CameraPositions != null && CCTVCamera != null) {
            foreach (Transform pos in def.CameraPositions) {
                Instantiate(CCTVCamera, pos.position, pos.rotation);
            }
        }
    }

    void setSnipers() {
        if (def.SniperPositions != null && Sniper != null) {
            foreach (Transform pos in def.SniperPositions) {
                Instantiate(Sniper, pos.position, pos.rotation);
            }
        }
    }


    /// <summary>
    /// Scale and blink times are copied only when the new laser has DoneLaserBlinking, and the
    /// times are read from the same component on the def marker.
    /// </summary>
    void setLaserFencePositions() {
        if (def.LaserPositions != null) {
            for (int i = 0; i < def.LaserPositions.Length; i++) {
                GameObject laserObj = (GameObject)Instantiate(LaserFence, def.LaserPositions[i].position, def.LaserPositions[i].rotation);
                if (laserObj.GetComponent<DoneLaserBlinking>() != null) {
                    laserObj.transform.localScale = def.LaserPositions[i].localScale;
                    laserObj.GetComponent<DoneLaserBlinking>().offTime = def.LaserPositions[i].GetComponent<DoneLaserBlinking>().offTime;
                    laserObj.GetComponent<DoneLaserBlinking>().onTime = def.LaserPositions[i].GetComponent<DoneLaserBlinking>().onTime;
                }
            }
        }
    }
    /// <summary>
    /// Unlike the visible fence, scale is copied for every instance here, and only the timings
    /// depend on DoneLaserBlinking.
    /// </summary>
    void setInvisibleLaserFencePositions() {
        if (def.InvisibleLaserPositions != null) {
            for (int i = 0; i < def.InvisibleLaserPositions.Length; i++) {
                GameObject laserObj = (GameObject)Instantiate(InvisibleLaserFence, def.InvisibleLaserPositions[i].position, def.InvisibleLaserPositions[i].rotation);
                laserObj.transform.localScale = def.InvisibleLaserPositions[i].localScale;
                if (laserObj.GetComponent<DoneLaserBlinking>() != null) {
                    laserObj.GetComponent<DoneLaserBlinking>().offTime = def.InvisibleLaserPositions[i].GetComponent<DoneLaserBlinking>().offTime;
                    laserObj.GetComponent<DoneLaserBlinking>().onTime = def.InvisibleLaserPositions[i].GetComponent<DoneLaserBlinking>().onTime;
                }
            }
        }
    }

    /// <summary>
    /// Each marker's prefabID indexes enemyPrefabList, so it must be in range; for example,
    /// prefabID 2 needs at least three prefabs. One damage value from the marker feeds both
    /// weapon.hitDamage and the AI's bullet_damage.
    /// </summary>
    void spawnEnemies(GameObject[] enemyPrefabList) {
        for (int i = 0; i < def.positions.Length; i++) {
            GameObject enemy = (GameObject)Instantiate(enemyPrefabList[def.positions[i].prefabID]);
            enemy.transform.position = def.positions[i].transform.position;
            enemy.transform.rotation = def.positions[i].transform.rotation;
            enemy.GetComponent<AttackAnimationEventReciever>().weapon.hitDamage = def.positions[i].damage;
            HealthController health = enemy.GetComponent<HealthController>();
            health.health = def.positions[i].health;
            health.dropType = def.positions[i].dropType;
            health.dropValue = def.positions[i].dropValue;
            // With an empty Target_Tag, each AI keeps the PrimaryTarget_Tag its prefab already
            // has.
            if (def.Target_Tag != string.Empty) {
                enemy.GetComponent<AIController>().PrimaryTarget_Tag = def.Target_Tag;
            }
            enemy.GetComponent<AIController>().runThreshold = def.positions[i].runThreshold;
            enemy.GetComponent<AIController>().have_key = def.positions[i].have_key;
            enemy.GetComponent<AIController>().have_card = def.positions[i].have_card;
            enemy.GetComponent<AIController>().have_Gun = def.positions[i].have_gun;
            enemy.GetComponent<AIController>().Droping_Uniform = def.positions[i].dropUniform;
            enemy.GetComponent<AIController>().bullet_damage = def.positions[i].damage;
            // The alert component is added only to marked enemies, and it is wired to this enemy's
            // HealthController so hits reach it.
            if (def.positions[i].hasAlertAI) {
                GuardAlertbyPrisonerAI guardAI = enemy.AddComponent<GuardAlertbyPrisonerAI>();
                guardAI.SetupHitCallBack(health);
                guardAI.id = def.positions[i].aiID;
                guardAI.guardIDs = def.positions[i].guardsIDs;
                guardAI.shouldReportGuard = def.positions[i].canReportToGuards;
                guardAI.targetCellposition = def.positions[i].targetCellposition;
            }
            if (def.positions[i].type == LevelPositionData.PositionType.STANDINGANGRY)
                enemy.GetComponent<Animator>().SetBool("IsAngry", true);

            // Patrol points are replaced only when the marker has PetrolPositions with a non-empty
            // list and the enemy has EnemyPetrol; otherwise the prefab's points stay.
            if (def.positions[i].gameObject.GetComponent<PetrolPositions>() != null) {
                Transform[] petrolPoints = def.positions[i].gameObject.GetComponent<PetrolPositions>().PetrolPositionsList;
                if (petrolPoints != null && petrolPoints.Length > 0 && enemy.GetComponent<EnemyPetrol>() != null) {
                    enemy.GetComponent<EnemyPetrol>().points = petrolPoints;
                }
            }

            enemyObjects.Add(enemy);
        }
    }


    /// <summary>
    /// Only enemies this manager spawned are switched on; nothing else tagged as an enemy is
    /// touched.
    /// </summary>
    public void EnableEnemies() {
        foreach (var enemy in enemyObjects) {
            enemy.GetComponent<AIController>().isEnabled = true;
        }
    }
}
