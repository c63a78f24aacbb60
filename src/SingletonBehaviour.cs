/*
 * Finds and caches the scene object of type T on first access. Unity's null check treats a
 * destroyed instance as missing, so the next access searches again, and it returns null when none
 * exists.
 */
using UnityEngine;

public abstract class SingletonBehaviour<T> : MonoBehaviour where T : SingletonBehaviour<T> 
{
    static T instance;

    public static T Instance { get { return GetInstance(); } }

    public static T GetInstance()
    {
        if (instance == null) {
            instance = FindObjectOfType(typeof(T)) as T;
        }
        return instance;
    }
}
