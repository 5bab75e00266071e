/*
 * Holds the damage a weapon deals per hit, which Program prints.
 */
using UnityEngine;

public class Weapon : MonoBehaviour {
    public float hitDamage;
}
