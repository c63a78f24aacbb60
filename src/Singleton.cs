using UnityEngine;

/// <summary>
/// Finds the scene's T and caches it; null while the scene holds none.
/// </summary>
public class Singleton<T> where T : Object
{
	static T instance;

	public static T GetInstance()
	{
		if (instance == null) {
			instance = Object.FindObjectOfType(typeof(T)) as T;
		}
		return instance;
	}
}
