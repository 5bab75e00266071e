/*
 * Holds an object's health and the type and value it drops.
 */
using UnityEngine;

public class HealthController : MonoBehaviour {
    public float health;
    public int dropType, dropValue;
}
