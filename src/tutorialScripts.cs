using UnityEngine;

public class tutorialScripts : MonoBehaviour {
    public GameObject fileHint;

    /// <summary>
    /// Ends the file-cutting step by hiding its hint.
    /// </summary>
    public void finish_file_tutorial() {
        fileHint.SetActive(false);
    }
}
