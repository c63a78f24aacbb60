/*
 * Holds a movement method's per-frame result and the base class all methods share. A method never
 * swaps itself. It stores a successor with RequestChangeMethod, and the runner collects it through
 * TryChangeMethod, which clears the slot so each request is applied once. A later request in the
 * same frame replaces an earlier one. The base also holds the vertical power passed between
 * methods and the one lane whose hits a new method should ignore.
 */
using UnityEngine;

namespace Runner.InGame.BlockedStages.MoveMethods{
	/// <summary>
	/// pos and rot are for the runner root and modelPos is the model's local offset; the two-value
	/// constructor leaves modelPos at zero.
	/// </summary>
	public struct PosRot{
		public Vector3 modelPos;
		public Vector3 pos;
		public Quaternion rot;

		public PosRot(Vector3 pos, Quaternion rot){
			this.pos = pos;
			this.rot = rot;

			this.modelPos = Vector3.zero;
		}

		public PosRot(Vector3 pos, Quaternion rot, Vector3 modelPos){
			this.pos = pos;
			this.rot = rot;
			this.modelPos = modelPos;
		}
	}
	
	public abstract class MoveMethod
	{
		private LaneRunner m_runner;
		protected VerticalPower m_verticalPower;
		private MoveMethod m_nextMethod;
		protected LaneBase m_permittedLane;

		public abstract bool grounded{get;}



		public MoveMethod(LaneRunner runner){
			m_runner = runner;
		}

		public LaneRunner runner{
			get {
				return m_runner;
			}
		}

		public abstract PosRot Update();
		
		public virtual Vector3 offset{
			get {
				return Vector3.zero;
			}
		}
		
		protected VerticalPower verticalPower{
			get {
				return m_verticalPower;
			}
		}

		public virtual bool isReadyForTrick{
			get {
				return false;
			}
		}



		protected MoveMethod nextMethod{
			get {
				return m_nextMethod;
			}
		}

		public void PermitLane(LaneBase lane){
			m_permittedLane = lane;
		}

		public virtual float virtualPosition{
			get {
				return 0f;
			}
		}
		public virtual LaneBase lane{
			get {
				return null;
			}
		}
		public virtual Quaternion rotation{
			get {
				return Quaternion.identity;
			}
		}


		public virtual bool fallen{
			get {
				return false;
			}
		}

		/// <summary>
		/// Below the fall threshold and dontFall is off: landing logic must not catch the model.
		/// </summary>
		protected bool shouldFall {
			get {
				return offset.y < RunnerConstants.FallThreshould && !runner.dontFall;
			}
		}

		public virtual void OnCollide(RaycastHit hit){

		}

		public virtual void OnCollideActual(RaycastHit hit){
			
		}

		public virtual void OnInput(FlickInput.Type input){

		}

		/// <summary>
		/// A pending FollowLaneMethod while this method still has upward power becomes a
		/// FollowLaneAndFreeMoveMethod at the same lane and position with that power, so landing
		/// mid-rise does not cancel the rise.
		/// </summary>
		public bool TryChangeMethod(out MoveMethod method){

			if(m_nextMethod != null){
				if(m_nextMethod is FollowLaneMethod && verticalPower > 0f){
					var follow = m_nextMethod as FollowLaneMethod;
					method = new FollowLaneAndFreeMoveMethod(follow.runner, follow.lane, follow.virtualPosition);
					method.SetVerticalPower(verticalPower);
				}else{
					method = m_nextMethod;
				}
				m_nextMethod = null;
				return true;
			}

			method = null;
			return false;
		}



		protected void RequestChangeMethod(MoveMethod method){
			m_nextMethod = method;
		}

		/// <summary>
		/// Expects lane colliders two levels below the object holding the LaneBase.
		/// </summary>
		protected LaneBase RetrieveLane(RaycastHit hit){			
			return hit.collider.transform.parent.parent.GetComponent<LaneBase>();
		}


		public virtual void TurnLeft(){

		}

		public virtual void TurnRight(){

		}

		public void SetVerticalPower(VerticalPower power){
			m_verticalPower = power;
		}

		public void Jump(float power){
			Jump(power, FlickInput.Type.Up);
		}

		/// <summary>
		/// Changes this method's vertical power and sends OnJump with the input, so listeners can
		/// tell an Up jump from a lane-change jump.
		/// </summary>
		public virtual void Jump(float power, FlickInput.Type input){
			m_verticalPower.Jump(power);
			runner.SendMsg("OnJump", input);
		}

		/// <summary>
		/// Lane position worked out from the runner root, not the model, together with the hit.
		/// </summary>
		protected float GetPositionFromHit(LaneBase lane, RaycastHit hit){
			return lane.GetPosition(m_runner.transform.position, hit);
		}

	}
}
