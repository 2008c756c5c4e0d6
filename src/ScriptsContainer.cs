/*
 * Keeps this object alive across scene loads, calling DontDestroyOnLoad once per instance at
 * Start.
 */
using UnityEngine;

public class ScriptsContainer : MonoBehaviour {
    bool setDontDestroy;

    void Start()
    {
        if (!setDontDestroy)
        {
            DontDestroyOnLoad(gameObject);
            setDontDestroy = true;
        }
    }
}
