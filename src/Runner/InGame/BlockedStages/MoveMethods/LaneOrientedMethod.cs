/*
 * Base for methods that follow a lane by a position running from 0 to 1 between its ends.
 * GetForwardedPos moves that position by speed times frame time. Past an end, control passes to
 * the lane found below that end, or to FreeMoveMethod heading along the end's forward direction if
 * there is none. It also handles lane changes using the runner's LaneChangeDetector, and tells the
 * runner of every lane it is built for.
 */
using UnityEngine;

namespace Runner.InGame.BlockedStages.MoveMethods{
	public abstract class LaneOrientedMethod : MoveMethod
	{

		protected float m_position;
		protected LaneBase m_lane;



		public LaneOrientedMethod(LaneRunner runner, LaneBase lane, float position) : base(runner)
		{
			m_lane = lane;
			m_position = position;
			runner.OnChangeLane(lane);
		}


		public override float virtualPosition{
			get {
				return m_position;
			}
		}


		/// <summary>
		/// True when under 15 distance units remain to the lane end, the lane has a trick area and
		/// the model is within 5 units of lane height.
		/// </summary>
		public override bool isReadyForTrick{
			get {
				return ( m_lane.GetTotalLength() - m_lane.GetDistanceAtTime(m_position))< 15f && m_lane.hasTrickArea && Mathf.Abs(offset.y) < 5f;
			}
		}



		protected PosRot GetForwardedPos(){
			var currentPos = m_position;
			m_position = m_lane.GetForwardedPosByDistance(m_position, Time.deltaTime * runner.speed);
			
			// Negative speed runs toward position 0, so that end is checked instead of 1.
			bool isNegative = runner.speed < 0f;
			bool shouldDetectDownLane = false;
			if(isNegative && m_position <= 0f){
				shouldDetectDownLane = true;
			}else if(!isNegative && m_position >= 1f){
				shouldDetectDownLane = true;
			}
				
			if(shouldDetectDownLane){
				var ctx = GetDownLane(isNegative ? 0 : 1);	
				// With no lane below, the overshoot past the end becomes a distance and the runner
				// is placed that far beyond the end point along its forward direction. A grounded
				// runner gets a zero-power jump, which also sends OnJump; an airborne one keeps
				// its vertical power.
				if(ctx == null){
					var distance = m_lane.TimeToDistance(isNegative ? -m_position : m_position - 1f);
					var rot = m_lane.GetRotationAtTime(isNegative ? 0 : 1);
					var dir = rot * Vector3.forward;
					var m = new FreeMoveMethod(runner, dir.normalized * runner.speed, rot * Vector3.up);
					if(grounded){
						m.Jump(0f);
					}else{

						m.SetVerticalPower(m_verticalPower);
					}
					RequestChangeMethod(m);



					var add = dir * distance * (isNegative ? -1: 1);
					return new PosRot(m_lane.GetPointAtTime(isNegative ? 0 : 1) + add, m_lane.GetRotationAtTime(isNegative ? 0 : 1));

				}else{
					var lane = ctx.lane;
					var pos = ctx.position;
					// For a directly connected lane, only the overshoot's share of this frame's
					// distance is applied on the new lane. From 0.9 to 1.1, the remaining 0.1 and
					// overshoot 0.1 give half of speed * dt, measured from 0. Otherwise the
					// raycast hit position is used.
					if(m_lane.IsDirectConnected(lane)){
						var remaining = isNegative ? currentPos : 1f - currentPos;
						var posDiff = isNegative ? -m_position : m_position - 1f;

						pos = lane.GetForwardedPosByDistance(isNegative ? 1 : 0, Time.deltaTime * runner.speed * (posDiff / (remaining + posDiff)));
					
					}
					// Offset relative to the new lane with z set to 0, so the model keeps its side
					// and height but not its lengthwise gap. A grounded runner jumps only when the
					// lanes are not directly connected, which means a drop.
					var vec = lane.GetInverseMatrixAtTime(pos).MultiplyPoint(runner.modelWorldPos);
					vec.z = 0f;
					MoveMethod method = new FollowLaneAndFreeMoveMethod(runner, lane, pos, vec);
					if(grounded){

						if(!m_lane.IsDirectConnected(lane)){
							method.Jump(0f);
						}
					}else{

						method.SetVerticalPower(verticalPower);
					}
					RequestChangeMethod(method);
					return new PosRot(lane.GetPointAtTime(pos), lane.GetRotationAtTime(pos), vec);
				}

			}
			
		
		
		
			return new PosRot(m_lane.GetPointAtTime(m_position), m_lane.GetRotationAtTime(m_position));
			
		}


		/// <summary>
		/// Refused when the lane forbids changes, or on a lane that is not skating while the model
		/// is below the fall threshold. The new method takes the model's world position as its
		/// offset so it slides across, permits the old lane and takes over the vertical power. A
		/// jump is added when permitJump is set and any of these hold: height differs by more than
		/// 0.1 along the runner's up, either lane skates, the runner is airborne, or a skating lane
		/// lies forward on either side.
		/// </summary>
		protected void TryChangeLane(FlickInput.Type input){

			Test.Assert(input.IsHorizontal());
			if(!m_lane.permitLaneChange){
				return;
			}

			if(!m_lane.skating){
				if(offset.y < RunnerConstants.FallThreshould){
					return ;
				}		
			}

			var detector = runner.laneChangeDetector;
			var ctx = input == FlickInput.Type.Right ? detector.rightLane : detector.leftLane;
			if(ctx != null){
				var offset = ctx.lane.GetInverseMatrixAtTime(ctx.position).MultiplyPoint(runner.modelWorldPos);		
				var newMethod = new FollowLaneAndFreeMoveMethod(runner, ctx.lane, ctx.position, offset);
				newMethod.PermitLane(lane);
				newMethod.SetVerticalPower(m_verticalPower);

				bool requireJump = false;


				requireJump = requireJump ||  Mathf.Abs(Vector3.Dot(runner.transform.TransformDirection(Vector3.up), ctx.worldPosition - runner.transform.position)) > 0.1f;
				requireJump = requireJump || ctx.lane.skating || m_lane.skating;
				requireJump = requireJump || !grounded;

				var rightFwdCtx = runner.laneChangeDetector.rightForwardLane;
				requireJump  = requireJump || rightFwdCtx!= null && rightFwdCtx.lane.skating;

				var leftFwdCtx = runner.laneChangeDetector.leftForwardLane;
				requireJump  = requireJump || leftFwdCtx!= null && leftFwdCtx.lane.skating;

				if(requireJump && runner.permitJump){
					newMethod.Jump(RunnerConstants.Jump, input);
				}

				RequestChangeMethod(newMethod);
			}
		}

		/// <summary>
		/// Casts 1000 units down along the lane's down direction. It starts 1 unit above the end
		/// point and 0.5 units past it: forward at the end near 1, backward at the end near 0.
		/// </summary>
		protected LaneRetrievingContext GetDownLane(float position){			
			var backCoef = position > 0.5f ? Vector3.forward : Vector3.back;
			var rot = m_lane.GetRotationAtTime(position);
			var start = m_lane.GetPointAtTime(position) + rot * (Vector3.up * 1f + backCoef * 0.5f);
			var direction = rot * Vector3.down * 1000f;	

			return LaneChangeDetector.RetrieveLane(m_lane, start, start + direction);	
		}

		protected void ProcessJump(){
			Jump(RunnerConstants.Jump);
		}

	}
}
