/*
 * Tracks a gameplay level's enemy count and reports start, fail and kill events through GAManager.
 * Start plays or stops music according to the saved preference, waits one fixed update, and then
 * counts objects under four enemy tags. EnemyDied lowers the count and completes the level at
 * zero, while PlayerDied logs the failure and shows game over. The three public counters are all
 * derived from totalEnemies and enemyCount.
 */
using System.Collections;
using GameAnalyticsSDK;
using UnityEngine;

public class Tank3DLevelController : MonoBehaviour {
    [SerializeField]
    private HudScript hudscript;

    private int enemyCount, totalEnemies;
    private GameObject music;

    public int TotalEnemies {
        get { return totalEnemies; }
    }

    private HealthController playerHealthController;

    IEnumerator Start() {
        music = GameObject.Find("AudioSource");
        if (PreferenceManager.getMusicStatus()) {
            Methods.playMusic(music.GetComponent<AudioSource>());
        } else {
            Methods.stopMusic(music.GetComponent<AudioSource>());
        }
        Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
        // The tag search and player lookup happen only after one fixed update, not in the first
        // frame.
        yield return new WaitForFixedUpdate();
        playerHealthController = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER).GetComponent<HealthController>();

        GameObject[] enemies = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);
        GameObject[] sams = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_SAM);
        GameObject[] AirAttack = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_AIRATTACK);
        GameObject[] LandTurret = GameObject.FindGameObjectsWithTag("LandTurret");

        totalEnemies = enemyCount = enemies.Length + sams.Length + AirAttack.Length + LandTurret.Length;
        // With no tagged enemies, the level still needs three EnemyDied calls before it completes.
        if (totalEnemies == 0)
        {
            totalEnemies = enemyCount = 3;
        }

        int tCash = 0;

        print("TOTAL XP: " + (int)(tCash * 0.1f));

        SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.Return_Game_Mode() + "Mission" + Constants.Selected_Level.ToString() + ":Start");
        SingeltonBase<GAManager>.Instance.LogProgressionEvent(GAProgressionStatus.Start, "Bank", "LevelStart", "Level" + Constants.Selected_Level, 0);
    }

    /// <summary>
    /// Example: with 10 total and enemyCount 7, this returns 3 and RemainingEnemies returns 7.
    /// EnemiesCount gives the total, the same value as TotalEnemies.
    /// </summary>
    public int EnemiesEliminated {
        get { return totalEnemies - enemyCount; }
    }

    public int EnemiesCount {
        get { return totalEnemies; }
    }

    public int RemainingEnemies() {

        return EnemiesCount - EnemiesEliminated;
    }

    void Update() {

    }
    void PlayerDied() {
        SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.Return_Game_Mode() + "Mission" + Constants.Selected_Level.ToString() + ":Fail");
        SingeltonBase<GAManager>.Instance.LogProgressionEvent(GAProgressionStatus.Fail, "Bank", "LevelFail", "Level" + Constants.Selected_Level, 0);

        hudscript.gameOver();
    }

    void EnemyDied() {
        enemyCount--;

        // The test uses <=, so every EnemyDied call after the count reaches zero calls lvlComplete
        // again.
        if (enemyCount <= 0)
            hudscript.lvlComplete(false);

        // Logs kills so far; for example, the third kill of 10 logs ShipDestroyed3.
        SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.Return_Game_Mode() + "Mission" + Constants.Selected_Level.ToString() + ":ShipDestroyed" + (totalEnemies - enemyCount));
    }
}
