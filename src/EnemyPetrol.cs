/*
 * Holds an enemy's patrol points; Program treats null as no route.
 */
using UnityEngine;

public class EnemyPetrol : MonoBehaviour {
    public Transform[] points;
}
