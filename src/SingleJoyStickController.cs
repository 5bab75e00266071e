/*
 * An empty component that Scenes adds, disabled, to each ship.
 */
using UnityEngine;

public class SingleJoyStickController : MonoBehaviour {
}
