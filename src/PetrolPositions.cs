/*
 * Holds a patrol marker's route as an array of transforms.
 */
using UnityEngine;

public class PetrolPositions : MonoBehaviour {
    public Transform[] PetrolPositionsList;
}
