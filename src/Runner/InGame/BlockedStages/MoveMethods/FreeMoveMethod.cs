/*
 * Moves the runner through open space at a fixed velocity plus gravity along a given up axis;
 * Awake starts the runner with it, and GetForwardedPos switches to it when nothing lies below a
 * lane end. Any collision turns it into FollowLaneAndFreeMoveMethod on the lane that was hit. The
 * model's world position becomes the offset and the current vertical power carries over.
 */
using UnityEngine;

namespace Runner.InGame.BlockedStages.MoveMethods{
	public class FreeMoveMethod : MoveMethod
	{
		Vector3 m_move;
		Vector3 m_up;

		public FreeMoveMethod(LaneRunner runner, Vector3 move, Vector3 up) : base(runner)
		{
			m_move = move;
			m_up = up;
		}

		public override bool grounded{
			get {
				return false;
			}
		}

		public override Quaternion rotation{
			get {
				return runner.transform.rotation;
			}
		}

		/// <summary>
		/// Fallen once the root is below world y = -1 while descending.
		/// </summary>
		public override bool fallen{
			get {
				return runner.transform.position.y < -1f && m_verticalPower < 0f;
			}
		}


		/// <summary>
		/// Adds the model's local height to the root and sets the model's height to 0, so the whole
		/// body moves as one. It then moves by (move + power * up) * dt. With move (0,0,10), power
		/// -2, up (0,1,0) and dt 0.1, it moves (0,-0.2,1).
		/// </summary>
		public override PosRot Update(){
			m_verticalPower.ApplyGravity(Time.deltaTime * RunnerConstants.Gravity);
			var pos = runner.transform.position;
			pos.y += runner.modelLocalPos.y;
			var model = runner.modelLocalPos;
			model.y = 0f;
			return new PosRot(pos + (m_move + m_verticalPower.value * m_up) * Time.deltaTime, runner.transform.rotation, model);
		}


		public override void OnCollideActual(RaycastHit hit){
			OnCollide(hit);
		}

		public override void OnCollide(RaycastHit hit){

			var col = RetrieveLane(hit);
			float pos = GetPositionFromHit(col, hit);

			var fwdPos =col.GetInverseMatrixAtTime(pos).MultiplyPoint(runner.modelWorldPos);
			var fwd = new FollowLaneAndFreeMoveMethod(runner, col, pos, fwdPos);
			fwd.SetVerticalPower(m_verticalPower);
			RequestChangeMethod(fwd);

		}

		/// <summary>
		/// Only Up has an effect, a standard-power jump.
		/// </summary>
		public override void OnInput(FlickInput.Type input){
			
			if(input == FlickInput.Type.Up){
				Jump(RunnerConstants.Jump);
			}

		}
		
		
	}
}
