using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Each True/False member fires only on that state of its parent event; for example,
	/// OnHoverTrue fires on hover begin.
	/// </summary>
	public enum Trigger
	{
		OnClick = 0,
		OnHover = 1,		// Hover event is sent by the UICamera
		OnPress = 2,		// Press event is sent by the UICamera
		OnHoverTrue = 3,
		OnHoverFalse = 4,
		OnPressTrue = 5,
		OnPressFalse = 6,
		OnActivate = 7,		// Any other event that has the 'bool' parameter
		OnActivateTrue = 8,
		OnActivateFalse = 9,
		OnDoubleClick = 10,
		OnSelect = 11,
		OnSelectTrue = 12,
		OnSelectFalse = 13,
	}

	/// <summary>
	/// Animation playback direction determines whether the tween should animate forward or backwards.
	/// </summary>

	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1, }
}
