/*
 * Reads the saved game from PlayerPrefs, with a default for each missing key: gun 1 and 0 for each
 * per-gun attribute. getMusicStatus counts a missing Music key as 1, meaning on, and treats any
 * stored value other than 1 as off. Per-gun keys end in the index, as in AirGunZoom2.
 */
using UnityEngine;

/// <summary>
/// Reads the saved game from PlayerPrefs.
/// </summary>
public static class PreferenceManager {
    public static int getSelectedGun() {
        return PlayerPrefs.GetInt("SelectedGun", 1);
    }

    public static int getAirGunStability(int index) {
        return PlayerPrefs.GetInt("AirGunStability" + index, 0);
    }

    public static int getAirGunZoom(int index) {
        return PlayerPrefs.GetInt("AirGunZoom" + index, 0);
    }

    public static int getAirGunDamage(int index) {
        return PlayerPrefs.GetInt("AirGunDamage" + index, 0);
    }

    public static int getAirGunCapacity(int index) {
        return PlayerPrefs.GetInt("AirGunCapacity" + index, 0);
    }

    public static bool getMusicStatus() {
        return PlayerPrefs.GetInt("Music", 1) == 1;
    }
}
