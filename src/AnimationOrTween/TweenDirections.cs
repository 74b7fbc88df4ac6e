namespace AnimationOrTween
{
	/// <summary>
	/// Direction that the animation should play.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Values are signed so Reverse and Forward can act as a sign multiplier, with Toggle as
		/// zero.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Animation disabling condition.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Ordered to match Direction: the disable fires only when playback ends in the matching
		/// direction.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Condition upon which to activate a button.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// How a disabled target is handled before its animation or tween plays.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// Various supported triggers for the NGUI buttons.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// The order fixes the stored integer values, so inserting entries shifts any saved
		/// settings.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
