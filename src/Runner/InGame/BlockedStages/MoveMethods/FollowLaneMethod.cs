/*
 * Keeps the runner on a lane with no offset and moves it forward by speed each frame. Control
 * passes to FollowLaneAndFreeMoveMethod when the runner must leave the surface: over a negative
 * area, on a jump, or at a lane end through GetForwardedPos. Building one sends OnGround.
 */
using UnityEngine;
using System;


namespace Runner.InGame.BlockedStages.MoveMethods{
	public class FollowLaneMethod : LaneOrientedMethod
	{


		/// <summary>
		/// OnCollide acts only when this is true; it starts false.
		/// </summary>
		protected bool m_permitCollide = false;


		public FollowLaneMethod(LaneRunner runner, LaneBase lane, float position) : base(runner, lane, position)
		{
			runner.SendMsg("OnGround", lane);
			m_position = position;
			m_lane = lane;
		}

		public override LaneBase lane{
			get {
				return m_lane;
			}
		}
	

		public override Quaternion rotation{
			get {
				return m_lane.GetRotationAtTime(m_position);
			}
		}	
			
		public override bool grounded{
			get {
				return true;
			}
		}









		/// <summary>
		/// Over a negative area, the free method takes over and its Update runs at once, so the
		/// fall starts this frame instead of the next.
		/// </summary>
		public override PosRot Update(){
			if(m_lane.IsNegative(virtualPosition) && !runner.dontFall){
				var method = new FollowLaneAndFreeMoveMethod(runner, m_lane, m_position);
				RequestChangeMethod(method);
				return method.Update();
			}
		
				
			return GetForwardedPos();
		}

		public override void OnInput(FlickInput.Type input){
			if(input.IsHorizontal()){	
				TryChangeLane(input);
			}
			else if(input == FlickInput.Type.Up){
				ProcessJump();
			}
		}
			
		/// <summary>
		/// This method has no vertical offset, so the jump goes to a new free method at the same
		/// spot, which replaces this one.
		/// </summary>
		public override void Jump(float power, FlickInput.Type input){
			var fwdMethod = new FollowLaneAndFreeMoveMethod(runner, m_lane, m_position);
			fwdMethod.Jump(power, input);
			RequestChangeMethod(fwdMethod);
		}

		/// <summary>
		/// A hit on a lane other than the current or permitted one, before its end and with no swap
		/// pending, moves the runner onto it. The lane just left becomes the permitted lane, so the
		/// new method does not switch straight back.
		/// </summary>
		public override void OnCollide(RaycastHit hit){
			if(!m_permitCollide)
				return;
			var collidedLane = RetrieveLane(hit);

			if(
				collidedLane != m_lane 
				&& collidedLane != m_permittedLane 
				&&  nextMethod == null)
			{
				var forwardLane = collidedLane;
				float pos = GetPositionFromHit(forwardLane, hit);
				if(pos < 1f){
					var newMethod = new FollowLaneMethod(runner, forwardLane, pos);
					newMethod.PermitLane(m_lane);
					RequestChangeMethod(newMethod);
				}

			}

		}

		public override string ToString(){
			return string.Format("FollowLaneMethod({0})", m_lane.name);
		}


	}
}
