/*
 * Shared jump and gravity numbers for runner movement.
 */
using UnityEngine;

namespace Runner.InGame.BlockedStages
{
	class RunnerConstants
	{
		public static readonly float Gravity = 19.5f;
		public static readonly float Jump = 6.7f;
		public static readonly float NormalTrickJump = Jump * 1.5f;
		public static readonly float TrickJump = Jump * 3.0f;
		/// <summary>
		/// TrickJump is 20.1, and dividing by Gravity 19.5 gives about 1.03, so the input window
		/// runs from about 0.23 to 1.03.
		/// </summary>
		public static readonly float TrickJumpRisingTime = TrickJump / Gravity;
		public static readonly float TrickJumpStartInputTime = TrickJump / Gravity - 0.8f;
		public static readonly float TrickJumpEndInputTime = TrickJumpRisingTime;

		public static readonly float FallThreshould = -1.5f;
	}
}
