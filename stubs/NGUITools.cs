// Stand-in for NGUI's NGUITools: only SetActive, which sets the object's active state.
using UnityEngine;

public static class NGUITools {
    public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}
