using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction
	{
		/// <summary>
		/// These values are signs, so a direction can be multiplied or compared against the playing
		/// direction.
		/// </summary>
		Reverse = -1, // Reverse the animation
		Toggle = 0, // Toggle between forward and reverse
		Forward = 1, // Play the animation forward
	}

	public enum DisableCondition
	{
		/// <summary>
		/// The values mirror Direction: disabling happens when the animation finishes in the
		/// matching direction.
		/// </summary>
		DisableAfterReverse = -1, // Disable the game object after it's done playing in reverse
		DoNotDisable = 0, // Do not disable the game object after it's done animating
		DisableAfterForward = 1, // Disable the game object after it plays in forward
	}

	public enum EnableCondition
	{
		/// <summary>
		/// Presumably consulted when the target is inactive at trigger time.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}

	public enum Trigger
	{
		OnClick = 0,
		OnHover = 1,
		OnPress = 2,
		OnHoverTrue = 3,
		OnHoverFalse = 4,
		OnPressTrue = 5,
		OnPressFalse = 6,
		OnActivate = 7,
		OnActivateTrue = 8,
		OnActivateFalse = 9,
		OnDoubleClick = 10,
		OnSelect = 11,
		OnSelectTrue = 12,
		OnSelectFalse = 13,
	}
}
