/*
 * Holds a ship's forward torque, which Scenes sets to 10.
 */
using UnityEngine;

public class ShipController : MonoBehaviour {
    public float forwardTorque;
}
