/*
 * Obsolete swipe directions numbered from one, so zero matches no member.
 */
using System;

namespace NORRATEC.Mvvm.Enums
{
    [Obsolete("Please don't use this as it might be removed anytime.")]
	public enum SwipeDirection
	{
		NotClear = 1,
		Left,
		Right,
		Up,
		Down
	}
}
