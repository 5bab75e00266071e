// Stand-in for the Upsight ad and analytics SDK: no ad service is reached; each call is logged
// with its values.
using System.Collections.Generic;
using UnityEngine;

public static class Upsight {
    public static void init(string appToken, string appSecret, Dictionary<string, object> options) {
        Debug.Log("Upsight.init token=" + appToken + " secret=" + appSecret);
    }

    public static void requestAppOpen() { Debug.Log("Upsight.requestAppOpen"); }

    public static void sendContentRequest(string placementID, bool showsOverlayImmediately, bool shouldAnimate, Dictionary<string, object> dimensions) {
        Debug.Log("Upsight.sendContentRequest placement=" + placementID + " overlay=" + showsOverlayImmediately + " animate=" + shouldAnimate);
    }
}
