/*
 * A RunningObject whose Input only stores the flick in m_lastInput; its Update just runs the base
 * one.
 */
using UnityEngine;
using Runner.InGame.BlockedStages;

namespace Runner.InGame
{
	public class AutoPlayer: RunningObject
	{
		public AutoPlayer()
		{
		}

		// Update is called once per frame
		override protected void Update()
		{
			base.Update();
		}

		public void Input(FlickInput.Type input)
		{
			m_lastInput = input;
		}
	}
}
