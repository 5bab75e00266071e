using UnityEngine;

/// <summary>
/// Lets a guard report to the guards with the given ids when it is hit.
/// </summary>
public class GuardAlertbyPrisonerAI : MonoBehaviour {
    public int id;
    public int[] guardIDs;
    public bool shouldReportGuard;
    public Transform targetCellposition;
    public HealthController health;

    public void SetupHitCallBack(HealthController health) {
        this.health = health;
    }
}
