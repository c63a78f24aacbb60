/*
 * Sets up a level. Awake caps the frame rate at 30, finds the Stage, places the player at its
 * start point and initializes the player. Start runs after every Awake and, if the stage asks for
 * it, blends the game camera to the stage's start rig. OnGUI shows a large button that reloads a
 * fixed scene.
 */
using UnityEngine;

namespace Runner.InGame
{
	public class Game : SingletonBehaviour<Game>
	{
		[SerializeField] Player m_player;
		[SerializeField] Runner.UI.GameView m_viewPrefab;
		
		Stage m_stage;
		
		public Player player
		{
			get { return m_player; }
		}
		
		void Awake()
		{
			Application.targetFrameRate = 30;
			
			m_stage = FindObjectOfType(typeof(Stage)) as Stage;

			m_player.transform.position = m_stage.startPoint.position;
			m_player.transform.rotation = m_stage.startPoint.rotation;

			m_player.Init();
		}
		
		void Start()
		{
			if (m_stage.useStartRig)
			{
				GameCamera.GetInstance().Blend(m_stage.startRig);
			}
		}
		
		void OnGUI()
		{
			if(GUILayout.Button("\n \n \n \n \n-------REBOOT-------\n \n \n \n \n "))
			{
				Application.LoadLevel("Stage_002");
			}
		}
	}
}
