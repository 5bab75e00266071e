using UnityEngine;

/// <summary>
/// A level's layout, kept on a level prefab: markers for what StickManSpawnManager spawns and the
/// level's settings.
/// </summary>
public class StickManSpawnDef : MonoBehaviour {
    public Transform friendPosition, playerPosition, PlayerCamPos, EscapeCheckPint, HammerPos, WrenchPos, File,
                     GameCompleteObject, Key, MainSwitch, TelePort, CardPosition, ComputerRoomPos, GasCylinder,
                     TimeBomb, DiamondPosition;
    public Transform[] CameraPositions, SniperPositions, LaserPositions, InvisibleLaserPositions;
    public LevelPositionData[] positions;
    public HintDesc[] PopUpDes;
    public TextMesh[] TextOnWall;
    public string levelDescription;
    public float CameraAngle;
    public int finalDestRoomNo;
    public float levelDuration;
    public string password;
    public bool GuardKeyLevel;
    public bool isEscapeLevel;
    public int RewardType;
    // Unity saves an unset string as empty, not null.
    public string Target_Tag = "";
}
