using UnityEngine;

/// <summary>
/// The one T, made on a new GameObject the first time it is asked for.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : SingeltonBase<T>, new() {
    static T instance;

    public static T Instance {
        get {
            if (!instance) {
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance;
        }
    }
}
