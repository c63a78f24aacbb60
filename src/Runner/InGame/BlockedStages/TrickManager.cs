/*
 * Runs the super-trick minigame. A StartSuperTrick event starts a trick when none is running and
 * the player has enough trick points; this slows time and draws 20 random flick directions. Each
 * Input that matches the requested direction raises the level and fires OnNextTrick. A
 * FinishTrickInput or Ground event ends the trick, rewards the player by level and plays a
 * slow-motion timing sequence. Ground also resets the time scale to 1. The three events start as
 * empty delegates, so they can be raised without null checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace Runner.InGame.BlockedStages
{
	public class TrickManager : SingletonBehaviour<TrickManager>
	{
		public event Action<FlickInput.Type[]> OnStartTrick = a => {};
		public event Action OnNextTrick = () => {};
		public event Action<int> OnFinishTrick = a => {};
		
		bool m_tricking = false;
		FlickInput.Type[] m_commands;
		int m_level = 0;
		
		/// <summary>
		/// Extra frames of slow motion for each reached level. Levels past the last entry reuse the
		/// last entry.
		/// </summary>
		static readonly int[] s_delays = new int[]{ 10, 10, 10, 10, 9, 7, 15, 12, 6 };
		
		public bool tricking
		{
			get	{ return m_tricking; }
		}
		
		public FlickInput.Type requestedInput
		{
			// The modulo wraps the level around the 20 generated commands, so level 20 asks for
			// the first command again.
			get { return m_commands[m_level % m_commands.Length]; }
		}
		
		public int level
		{
			get
			{
				return m_level;
			}
		}
		
		void Start()
		{
			GameEventManager.OnEvent += OnEvent;
		}
		
		void OnDestroy()
		{
			GameEventManager.OnEvent -= OnEvent;
		}
		
		Player player
		{
			get { return	SingletonBehaviour<Player>.GetInstance(); }
		}
		
		IEnumerable<FlickInput.Type> GenerateDirection()
		{
			while (true)
			{
				// Integer Random.Range excludes its upper bound, so the +1 lets Down be drawn.
				// Only Right, Left, Up or Down can come out, never None.
				yield return (FlickInput.Type)UnityEngine.Random.Range((int)FlickInput.Type.Right, (int)FlickInput.Type.Down + 1);
			}
		}
		
		void OnEvent(GameEvent evt, object obj)
		{
			if (evt == GameEvent.StartSuperTrick && !m_tricking && player.hasEnoughTrickPoint)
			{
				StartTrick();
			}
			else if (evt == GameEvent.FinishTrickInput)
			{
				if (m_tricking)
				{
					FinishTrick();
				}
				// Cleared even when no trick was running, so a stray FinishTrickInput still leaves
				// the manager idle.
				m_tricking = false;
			}
			else if (evt == GameEvent.Ground)
			{
				if (m_tricking)
				{
					FinishTrick();
					m_tricking = false;
				}
				
				Time.timeScale = 1.0f;
			}
		}
		
		void FinishTrick()
		{
			OnFinishTrick(m_level);
			
			// Level 0 means no correct flick, so there is no reward and time simply returns to
			// normal.
			if (m_level > 0)
			{
				player.SuperTrick(m_level);
				GameEventManager.Emit(GameEvent.FinishSuperTrick, m_level);
				StartCoroutine(TrickTimeAnimation(m_level));
				Time.timeScale = 0.6f;
			}
			else
			{
				Time.timeScale = 1.0f;
			}
		}
		
		IEnumerator TrickTimeAnimation(int level)
		{
			const float FrameDuration = 1.0f / 30.0f;
			
			Time.timeScale = 0.6f;
			var delayIndex = Mathf.Clamp(level - 1, 0, s_delays.Length - 1);
			
			// Counts frames at 30 per second of scaled time. Level 1 waits (5 + 10) / 30 = 0.5 s,
			// and WaitForSeconds stretches that in real time while the scale is 0.6.
			yield return new WaitForSeconds((5 + s_delays[delayIndex]) * FrameDuration);
			
			Time.timeScale = 0.01f;
			yield return new WaitForSeconds(0.007f);
			
			Time.timeScale = 1.0f;
			yield return new WaitForSeconds(6 * FrameDuration);
		}
		
		void StartTrick()
		{
			// Time stays at 0.3 speed while flicks are being asked for.
			Time.timeScale = 0.3f;
			m_commands = GenerateDirection().Take(20).ToArray();
			m_tricking = true;
			m_level = 0;
			OnStartTrick(m_commands);
		}
		
		void NextTrick()
		{
			OnNextTrick();
		}
		
		public void Input(FlickInput.Type type)
		{
			if (m_tricking && type == requestedInput)
			{
				AudioSystem.GetInstance().PlayFlickSound();
				
				player.Guard();
				++m_level;
				
				NextTrick();
			}
		}
		
		public void CompleteSuperTrick()
		{
			// Reports the reached level and resets it to 0, but leaves the tricking flag as it is.
			GameEventManager.Emit(GameEvent.CompleteSuperTrick, m_level);
			m_level = 0;
		}
	}
}
