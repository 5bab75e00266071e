using UnityEngine;

/// <summary>
/// An enemy marker in a level def: which prefab to spawn there and the enemy's settings.
/// </summary>
public class LevelPositionData : MonoBehaviour {
    public enum PositionType { STANDING, STANDINGANGRY }

    public int prefabID;
    public float damage, health;
    public int dropType, dropValue;
    public float runThreshold;
    public bool have_key, have_card, have_gun, dropUniform;
    public bool hasAlertAI;
    public int aiID;
    public int[] guardsIDs;
    public bool canReportToGuards;
    public Transform targetCellposition;
    public PositionType type;
}
