/*
 * Holds a laser's blink times, in seconds on and off.
 */
using UnityEngine;

public class DoneLaserBlinking : MonoBehaviour {
    public float onTime, offTime;
}
