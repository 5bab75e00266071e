/*
 * Holds a hint's text, whether it is active, and which tutorial it belongs to.
 */
using UnityEngine;

public class HintDesc : MonoBehaviour {
    public bool IsAcTive;
    public string desc;
    public bool CameraTutorialHint, ToiletTutorialHint, OpenSafeHint, PushTutorialHint;
    public int enemiesNeedtokilled;
    public bool movingpartnerhint, InfoHint;
}
