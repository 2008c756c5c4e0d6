/*
 * Gives each component type one lazily found instance: the cached one, else any found in the
 * loaded scenes, else a new GameObject named after the type that survives scene loads. An instance
 * found in a scene is not made persistent.
 */
using UnityEngine;

/// <summary>
/// MonoBehaviour单例：优先取场景中已有的，没有就新建一个常驻对象
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

    private static T _instance;

    public static T Instance {
        get {
            if(_instance == null) {
                _instance = FindObjectOfType<T>();
                if(_instance == null) {
                    GameObject obj = new GameObject(typeof(T).Name);
                    _instance = obj.AddComponent<T>();
                    DontDestroyOnLoad(obj);
                }
            }
            return _instance;
        }
    }
}
