// Stand-in for the object pool's Recycle extension: returning an object to the pool deactivates it.
using UnityEngine;

public static class ObjectPool {
    public static void Recycle<T>(this T obj) where T : Component { obj.gameObject.SetActive(false); }
}
