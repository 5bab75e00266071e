/*
 * Plain public fields for an enemy's AI settings and items, with no behaviour of its own.
 */
using UnityEngine;

public class AIController : MonoBehaviour {
    public string PrimaryTarget_Tag;
    public float runThreshold;
    public bool have_key, have_card, have_Gun, Droping_Uniform;
    public float bullet_damage;
    public bool isEnabled;
}
