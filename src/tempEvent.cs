/*
 * Holds a rate of fire, kept on the HUD camera in Scenes.
 */
using UnityEngine;

public class tempEvent : MonoBehaviour {
    public float rateOfFire;
}
