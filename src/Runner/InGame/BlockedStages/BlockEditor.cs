/*
 * Sets up a test scene. Awake acquires Foundation, starts the object named LaneRunner and caps the
 * frame rate at 60. It then either stops the Player and gives control and the camera rig to the
 * AutoRunner, or switches the AutoRunner off. Start shows the GameView for the "light2" stage.
 */
using UnityEngine;

using Runner.Models;
using Runner.UI;
using Runner.UI.ViewModels;

namespace Runner.InGame.BlockedStages
{
	public class BlockEditor : MonoBehaviour
	{
		[SerializeField] int m_referencingVolume = 0;
		[SerializeField] bool m_testAutoRunner = false;

		void Awake()
		{
			Foundation.Acquire();

			// GameObject.Find returns null when nothing is named LaneRunner, and this line would
			// then throw.
			GameObject.Find("LaneRunner").GetComponent<LaneRunner>().running = true;

			Application.targetFrameRate = 60;

			if (m_testAutoRunner) {
				GetComponentInChildren<Player>().Stop();
				GetComponentInChildren<AutoRunner>().active = true;

				GameCamera.GetInstance().rig.SetPlayer(GetComponentInChildren<AutoRunner>().GetComponent<LaneRunner>().actualTransform);
			} else {
				GetComponentInChildren<AutoRunner>().active = false;
			}
		}

		void Start()
		{
			var context = new GameContext(MasterBase<StageMaster>.Get("light2"));
			
			ViewManager.GetInstance().Show<GameView>("GameView", new GameViewModel(context));
		}
	}
}
