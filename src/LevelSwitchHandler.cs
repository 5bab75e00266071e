/*
 * startMovement sets the public isMoving flag, which Program reads on the level.
 */
using UnityEngine;

public class LevelSwitchHandler : MonoBehaviour {
    public bool isMoving;

    public void startMovement() {
        isMoving = true;
    }
}
