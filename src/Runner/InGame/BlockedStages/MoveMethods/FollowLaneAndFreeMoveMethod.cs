/*
 * Moves the runner along a lane while the model sits away from the lane point, for jumps, falls
 * and lane transitions. The horizontal part of the offset (x, z) shrinks linearly to zero over a
 * time that scales with its length. The vertical part follows gravity through VerticalPower until
 * it lands on the lane. Collisions either move the runner to another lane with the same free state
 * or land it on a FollowLaneMethod. Input triggers jumps and lane changes through the
 * LaneOrientedMethod helpers.
 */
using UnityEngine;


namespace Runner.InGame.BlockedStages.MoveMethods{
	public class FollowLaneAndFreeMoveMethod : LaneOrientedMethod
	{

		private Vector3 m_offset = Vector3.zero;

		float currentTime;

		float m_offsetAdjustDuration;
		Vector2 m_offsetAdjustVector;

		bool m_lastGrounded;



		public FollowLaneAndFreeMoveMethod(LaneRunner runner, LaneBase lane, float position) : this(runner, lane, position, Vector3.zero)
		{
		}

		/// <summary>
		/// Duration = |(x,z)| * 0.15 / horizontalSpeed, and velocity = -(x,z) / duration. For x =
		/// 3, z = 0 and horizontalSpeed 1, the duration is 0.45 s and x drops by about 6.67 per
		/// second to reach 0. A zero horizontal offset gives duration 0, so the first Update forces
		/// x and z to 0.
		/// </summary>
		public FollowLaneAndFreeMoveMethod(LaneRunner runner, LaneBase lane, float position, Vector3 offset) : base(runner, lane, position)
		{
			m_offset = offset;
			var diff = -new Vector2(offset.x, offset.z);
			m_offsetAdjustDuration = diff.magnitude * 0.15f / runner.horizontalSpeed;
			m_offsetAdjustVector = diff / m_offsetAdjustDuration;

			m_lastGrounded = isGrounded;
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
				return isGrounded;
			}
		}

		/// <summary>
		/// Never fallen on a skating lane or while y is at or above FallThreshould; below that,
		/// fallen only while vertical power is negative.
		/// </summary>
		public override bool fallen{
			get {
				if(lane.skating || offset.y >= RunnerConstants.FallThreshould){
					return false;
				}
				return verticalPower < 0f;
			}
		}

		/// <summary>
		/// Grounded means exactly at lane height with vertical power having no effect.
		/// </summary>
		bool isGrounded{
			get {
				return m_offset.y == 0f && m_verticalPower.hasNoEffect;
			}
		}

		public override Vector3 offset{
			get {
				return m_offset;
			}
		}

		public override string ToString(){
			return string.Format("FollowLaneAndFreeMoveMethod({0}, {1}, {2})", offset.ToString(), m_lane.name, verticalPower);
		}




		public override PosRot Update(){

			if(runner.useGravity){

				bool isGroundedBefore = isGrounded;
				// Gravity is applied before y is moved. The model lands, snapping y to 0 and
				// resetting power, only if it is descending and not past the fall threshold, and
				// the lane is not negative here unless dontFall is set.
				m_verticalPower.ApplyGravity(Time.deltaTime * RunnerConstants.Gravity);

				m_offset.y += m_verticalPower.value * Time.deltaTime;
				if(m_offset.y <= 0f && !shouldFall && m_verticalPower <= 0){

					if(!m_lane.IsNegative(virtualPosition) || runner.dontFall){
						m_offset.y =  0f;
						m_verticalPower.Reset();
					}
				}

				// OnGround is sent only on the frame the state changes from airborne to grounded.
				if(!isGroundedBefore && isGrounded){
					runner.SendMsg("OnGround", lane);
				}

			}

			// The horizontal offset slides toward 0; once the adjust time runs out, x and z are
			// forced to exactly 0 so rounding can't leave a residue.
			m_offset.x += m_offsetAdjustVector.x * Time.deltaTime;
			m_offset.z += m_offsetAdjustVector.y * Time.deltaTime;


			m_offsetAdjustDuration -= Time.deltaTime;

			if(m_offsetAdjustDuration <= 0f){
				m_offset.x = 0f;
				m_offset.z = 0f;
			}

			var posRot = GetForwardedPos();

			// GetForwardedPos returns a non-zero modelPos only when it has just moved to another
			// lane, and that offset is relative to the new lane; otherwise this lane's offset is
			// used.
			if(posRot.modelPos == Vector3.zero){
				posRot.modelPos = m_offset;
			}

			return posRot;
		}

	

		/// <summary>
		/// A hit on another lane, before its end (pos &lt; 1), with the model not below its lane or
		/// dontFall set, moves the runner there. The model's world position is kept as the new
		/// offset and the vertical power is carried over.
		/// </summary>
		public override void OnCollide(RaycastHit hit){
			var collidedLane = RetrieveLane(hit);

			if(collidedLane != m_lane){
				var forwardLane = collidedLane;
				float pos = GetPositionFromHit(forwardLane, hit);

				if(pos < 1f){				

					if(m_offset.y >= 0f || runner.dontFall){
						var fwdPos = forwardLane.GetInverseMatrixAtTime(pos).MultiplyPoint(runner.modelWorldPos);
						var fwd = new FollowLaneAndFreeMoveMethod(runner, forwardLane, pos, fwdPos);
						fwd.SetVerticalPower(m_verticalPower);
						RequestChangeMethod(fwd);
					}
				}
			}
		}

		/// <summary>
		/// Ignored hits: another lane while the runner stays grounded, the permitted lane or a lane
		/// directly connected to it, the own lane while rising above it, and negative areas without
		/// dontFall. Other hits keep rising in a free method on that lane, or land on it with
		/// FollowLaneMethod.
		/// </summary>
		public override void OnCollideActual(RaycastHit hit){
			var collidedLane = RetrieveLane(hit);

			if(m_lastGrounded && isGrounded && collidedLane != m_lane){
				return;
			}

			if(collidedLane.IsDirectConnected(m_permittedLane) || collidedLane == m_permittedLane){
				return;

			}

			if(isGrounded && collidedLane != m_lane){
				return;				
			}

			if(collidedLane == m_lane && m_verticalPower > 0){
				if(offset.y > 0f){
					return ;
				}
			}				

			if(collidedLane.IsNegative(GetPositionFromHit(collidedLane, hit)) && !runner.dontFall){
				return;
			}



			if(m_verticalPower > 0){
				var method = new FollowLaneAndFreeMoveMethod(runner, collidedLane, GetPositionFromHit(collidedLane, hit));
				method.SetVerticalPower(m_verticalPower);
				RequestChangeMethod(method);
			}else{
				RequestChangeMethod(new FollowLaneMethod(runner,collidedLane, GetPositionFromHit(collidedLane, hit)));
			}

		}

		/// <summary>
		/// Up jumps, left or right tries a lane change, and other inputs are ignored.
		/// </summary>
		public override void OnInput(FlickInput.Type input){
			if(input == FlickInput.Type.Up){
				ProcessJump();
			}
			else if(input.IsHorizontal()){
				TryChangeLane(input);
			}
		}
	}
}
