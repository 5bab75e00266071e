using UnityEngine;

public class CameraSecondOption : MonoBehaviour {
    /// <summary>
    /// Turns the camera down by the angle that the level set in Constants.
    /// </summary>
    public void setCamAngle() {
        transform.localEulerAngles = new Vector3(Constants.SelectedCamAngle, 0, 0);
    }
}
