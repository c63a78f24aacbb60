using UnityEngine;

/// <summary>
/// Unlike the other app states, this derives from MonoBehaviour rather than State, and its methods
/// are empty.
/// </summary>
public class AppStateLine : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
