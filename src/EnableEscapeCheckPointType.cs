/*
 * Holds the checkpoint's type number, which Program prints as its reward.
 */
using UnityEngine;

public class EnableEscapeCheckPointType : MonoBehaviour {
    public int CheckPointType;
}
