/*
 * An empty component that Scenes adds to each ship.
 */
using UnityEngine;

public class DoubleJoyStickController : MonoBehaviour {
}
