using System.Collections.Generic;

/// <summary>
/// Tags and the game's session state, shared by every scene.
/// </summary>
public static class Constants {
    public const string TANK3D_TAG_File = "File";
    public const string TANK3D_TAG_PLAYER = "Player";
    public const string TANK3D_TAG_ENEMY = "Enemy";
    public const string TANK3D_TAG_SAM = "SAM";
    public const string TANK3D_TAG_AIRATTACK = "AirAttack";
    public const string TAG_PLAYER_POSITION = "PlayerPosition";

    public enum GAME_MODE { ESCAPE, RIOT, SURVIVAL }
    public enum Android_Scene { GAMEPLAY }

    public static int FileCutRemains, Selected_Level, enemieskilledinSession, finalroom;
    public static bool GuardKeyLevel, KeyEquipped, CardEquiped, firsttimedoorunlocked, ColorChangedVariable, InDoorCollider, retryWithPromoTank;
    public static string Password;
    public static float SelectedCamAngle;
    public static GAME_MODE SelectedGameMode;
    public static Android_Scene Current_Scene;
    public static WeaponInfo discountedWeaponInfo;

    /// <summary>
    /// Breaks the text between words so that no line is longer than size characters; a word longer
    /// than size stands alone on its line.
    /// </summary>
    public static string ResolveTextSize(string text, int size) {
        List<string> lines = new List<string>();
        string line = "";
        foreach (string word in text.Split(' ')) {
            if (line.Length > 0 && line.Length + 1 + word.Length > size) {
                lines.Add(line);
                line = word;
            } else {
                line = line.Length > 0 ? line + " " + word : word;
            }
        }
        lines.Add(line);
        return string.Join("\n", lines);
    }

    /// <summary>
    /// The selected game mode's name, which prefixes the analytics events.
    /// </summary>
    public static string Return_Game_Mode() {
        return SelectedGameMode.ToString();
    }
}
