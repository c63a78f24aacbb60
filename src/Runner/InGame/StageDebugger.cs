using UnityEngine;

namespace Runner.InGame
{
	public class StageDebugger : MonoBehaviour
	{
		// Use this for initialization
		void Start()
		{
			// Loads the main scene on top so a stage scene can be played alone.
			Application.LoadLevelAdditive("NewMain");
		}
	}
}
