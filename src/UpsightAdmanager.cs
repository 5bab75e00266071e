/*
 * Keeps one Upsight session across scene loads. Start initialises it with the Android token and
 * secret and records an app open, and each resume from pause records another. SendContentRequest
 * asks for content at a named placement.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpsightAdmanager : MonoBehaviour {
    public string androidAppToken;
    public string androidAppSecret;
    public string iosAppToken;
    public string iosAppSecret;

    void Start() {
        DontDestroyOnLoad(gameObject);

        Upsight.init(androidAppToken, androidAppSecret, null);
        Upsight.requestAppOpen();
    }

    public void SendContentRequest(string placement) {
        Upsight.sendContentRequest(placement, true, true, null);
        Debug.Log("+++++++++++++++++++++++++++++++++++++ showing UpSight Placement : " + placement);
    }

    void OnApplicationPause(bool pauseStatus) {
        if (!pauseStatus) {
            Upsight.requestAppOpen();
        }
    }

    // Update is called once per frame
    void Update() {

    }
}
