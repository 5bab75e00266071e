// Stand-in for LeanTween, the tween library: move and moveLocalY really move the object over the
// time given, each frame, with the ease set, then call the completion. Like the library, it runs
// its tweens from a MonoBehaviour on an object of its own.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeOutBack }

public class LTDescr {
    internal GameObject target;
    internal Vector3 from, to;
    internal float time, passed;
    internal LeanTweenType ease;
    internal Action onComplete;

    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }

    internal float Eased(float t) {
        if (ease == LeanTweenType.linear) return t;
        const float s = 1.70158f;
        t -= 1;
        return t * t * ((s + 1) * t + s) + 1;
    }
}

public class LeanTween : MonoBehaviour {
    static LeanTween runner;
    static List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr move(GameObject gameObject, Vector3 to, float time) {
        if (!runner) runner = new GameObject("~LeanTween").AddComponent<LeanTween>();
        LTDescr d = new LTDescr { target = gameObject, from = gameObject.transform.position, to = to, time = time };
        tweens.Add(d);
        return d;
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time) {
        Vector3 p = gameObject.transform.localPosition;
        return move(gameObject, new Vector3(p.x, to, p.z), time);
    }

    void Update() {
        foreach (LTDescr d in tweens.ToArray()) {
            d.passed += Time.deltaTime;
            float t = Math.Min(d.passed / d.time, 1);
            d.target.transform.position = d.from + (d.to - d.from) * d.Eased(t);
            if (t < 1) continue;
            tweens.Remove(d);
            if (d.onComplete != null) d.onComplete();
        }
    }
}
