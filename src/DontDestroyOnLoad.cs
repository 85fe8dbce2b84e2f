using UnityEngine;

/// <summary>
/// Sets this object so that it isn't destroyed when loading new scenes. Useful
/// for prefabs with a single JSON loader that you don't want to nuke the entire
/// game before it is loaded.
/// </summary>
public class DontDestroyOnLoad : MonoBehaviour
{
    void Awake ()
    {
        DontDestroyOnLoad (gameObject);
    }
}
