/*
 * Handles sideways flick tricks made on trick spots. OnInput works only while the player is
 * grounded. It looks for Tricker components under the runner and, if one matches the flick
 * direction, starts that trick. Each trick runs TryHorizontalTrick for sound, particles and the
 * Trick event, plays the animator's trick and runs a coroutine that moves and turns
 * m_horizontalTrick along two curves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Runner.InGame.BlockedStages
{
	public class HorizontalTrick : MonoBehaviour
	{
		#region serialized properties
		[SerializeField] AnimationCurve m_trickHorizontalCurve;
		[SerializeField] AnimationCurve m_trickHorizontalRotCurve;
		[SerializeField] Transform m_horizontalTrick;
		[SerializeField] PlayerModelAnimator m_animator;
		#endregion


		#region private members
		private Player player
		{
			get {return GetComponent<Player>();}
		}
		#endregion

		#region public members
		public LaneRunner runner
		{
			get{ return GetComponent<LaneRunner>();}
		}
		#endregion

		#region debug methods

		public void LeftTrick()
		{
			TryHorizontalTrick();

			// The coroutine is started by name so that CancelHorizontalTricks can stop it with the
			// same string.
			StartCoroutine("_LeftTrick");
			m_animator.TrickLeft();
		}

		public void RightTrick()
		{
			TryHorizontalTrick();

			StartCoroutine("_RightTrick");
			m_animator.TrickRight();
		}
		private void TryHorizontalTrick()
		{
			SingletonBehaviour<AudioSystem>.GetInstance().PlaySE("TRICK");

			GetComponent<TrickParticleController>().Add(0.5f);

		    GameEventManager.Emit(GameEvent.Trick);

		    // With enough trick points the player enters trick input. Otherwise the player gains
		    // 0.1 points and jumps with 6.7 × 1.5 × 1.15 ≈ 11.56, and the animator's FreeTrick is
		    // invoked 0.4 seconds later.
		    if (player.hasEnoughTrickPoint) {
		        player.StartTrickInput();
		    }
		    else {
		        player.AddTrickPoint(0.1f);
				runner.Jump(RunnerConstants.NormalTrickJump * 1.15f);
				m_animator.Invoke("FreeTrick", 0.4f);
		    }
		}

		//横回転キャンセル
		void CancelHorizontalTricks()
		{
			StopCoroutine("_LeftTrick");
			StopCoroutine("_RightTrick");
		}

		IEnumerator _LeftTrick()
		{
			return TrickHorizontalMove(-1.0f);
		}

		IEnumerator _RightTrick()
		{
			return TrickHorizontalMove(1.0f);
		}

		IEnumerator TrickHorizontalMove(float direction)
		{
			return Tween.ValueTo(0.0f, 1.0f, 1.0f, x =>
			{
				float pos = m_trickHorizontalCurve.Evaluate(x);
				float rot = m_trickHorizontalRotCurve.Evaluate(x);

				// A direction of -1 mirrors both moves; for example, a rotation curve value of 1
				// gives -30 degrees about up on a left trick.
				m_horizontalTrick.localPosition = pos * Vector3.right * direction * 1.0f;
				m_horizontalTrick.localRotation = Quaternion.AngleAxis(rot * direction * 30.0f, Vector3.up);
		    });
		}

		#endregion


		#region input

		public bool OnInput(FlickInput.Type input)
		{
			if (!player.grounded)
			{
				return false;
			}

			// The ray starts half a unit above along the runner's up and runs one unit straight
			// down in world space, hitting only the StageGimmick layer.
			var hits = Physics.RaycastAll(transform.position + transform.up * 0.5f, Vector3.down, 1f, 1 << LayerMask.NameToLayer("StageGimmick"));
			var trickers = hits.Select(x => x.transform.GetComponentUpwards<Tricker>()).Where(x => x != null);
            var right = trickers.Any(x => x.type == Tricker.Type.Right);
            var left = trickers.Any(x => x.type == Tricker.Type.Left);

            if (input == FlickInput.Type.Right && right)
			{
				RightTrick();
				return true;
			}
            if (input == FlickInput.Type.Left && left)
			{
				LeftTrick();
				return true;
			}
			return false;
		}
		#endregion
	}
}
