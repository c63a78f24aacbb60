namespace AnimationOrTween
{
	/// <summary>
	/// Direction of play: forward, reverse or whatever direction setting it already has enabled.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Values are signed so that a direction can be negated to flip Forward and Reverse,
		/// leaving Toggle at zero.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// What to do with the animation if it's not playing.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	/// <summary>
	/// What to do with the game objects after the animation has finished.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// These mirror Direction's signs, so a condition can be compared against the direction
		/// just played.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
