namespace AnimationOrTween
{
	/// <summary>
	/// When enabling, should it disable the tween before doing anything else?
	/// </summary>
	public enum EnableCondition
	{
		/// <summary>
		/// These values choose how a disabled tween is treated when it is enabled again.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// When disabling, should it disable the tween before doing anything else?
	/// </summary>
	public enum DisableCondition
	{
		/// <summary>
		/// Negative values act after reverse playback and positive ones after forward playback,
		/// matching Direction.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
