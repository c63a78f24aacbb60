/*
 * Turns a short single-finger swipe into a flick direction. The first touch's start position and
 * real time are recorded. On release within 0.5 seconds, the normalized swipe vector selects Up or
 * Down when its vertical part is at least 0.5, and otherwise Left or Right; OnInput then fires.
 * Flip swaps Left and Right for later swipes. The extension methods test and mirror directions.
 */
using System;
using UnityEngine;

namespace Runner.InGame
{
	internal static class FlickInputExtension
	{
		public static bool IsValid(this FlickInput.Type type)
		{
			return type != FlickInput.Type.None;
		}
		
		public static bool IsHorizontal(this FlickInput.Type type)
		{
			return (type == FlickInput.Type.Right || type == FlickInput.Type.Left);
		}

		public static FlickInput.Type HFlip(this FlickInput.Type type)
		{
			if (type == FlickInput.Type.Right)
			{
				return FlickInput.Type.Left;
			}
			else if (type == FlickInput.Type.Left)
			{
				return FlickInput.Type.Right;
			}

			return type;
		}
	}
	
	public class FlickInput : SingletonBehaviour<FlickInput>
	{
		public enum Type
		{
			None,
			Right,
			Left,
			Up,
			Down,
		}
		
		public event Action<Type> OnInput = x => {};
		
		Vector2 m_touchBeganPosition;
		float m_touchBeganTime;
		
		bool m_flipped = false;
		
		public void Flip()
		{
			m_flipped = !m_flipped;
		}
		
		void Update()
		{
			if(Time.timeScale == 0.0f)	// For End Game
				return;
			
			if (Input.touches.Length > 0)
			{
				var touch = Input.touches[0];
				
				if (touch.phase == TouchPhase.Began)
				{
					m_touchBeganPosition = touch.position;
					// Real time keeps the 0.5 s limit the same when Time.timeScale is lowered.
					m_touchBeganTime = Time.realtimeSinceStartup;
				}
				
				if (touch.phase == TouchPhase.Ended && Time.realtimeSinceStartup - m_touchBeganTime <= 0.5f)
				{
					var delta = touch.position - m_touchBeganPosition;
					delta.Normalize();
					
					// Vertical is tested first, so a diagonal such as (0.71, 0.71) counts as Up. A
					// swipe with no movement normalizes to zero and fires nothing.
					if (delta.y >= 0.5f)
					{
						OnInput(Type.Up);
					}
					else if (delta.y <= -0.5f)
					{
						OnInput(Type.Down);
					}
					else if (delta.x <= -0.5f)
					{
						OnInput(m_flipped ? Type.Right : Type.Left);
					}
					else if (delta.x >= 0.5f)
					{
						OnInput(m_flipped ? Type.Left : Type.Right);
					}
				}
			}
		}
	}
}
