/*
 * Holds the HUD's mission text and its two panels. setMissionDetailText replaces the text,
 * gameOver shows the game-over panel, and lvlComplete shows the level-complete panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class HudScript : MonoBehaviour {
    public Text missionText;
    public GameObject gameOverPanel, levelCompletePanel;
    public float timeToComplete;

    public void setMissionDetailText(string text) {
        missionText.text = text;
    }

    public void gameOver() {
        gameOverPanel.SetActive(true);
    }

    public void lvlComplete(bool value) {
        levelCompletePanel.SetActive(true);
    }
}
