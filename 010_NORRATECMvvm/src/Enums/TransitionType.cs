/*
 * Page transition kinds numbered zero to six, with Previous pinned to 666.
 */
namespace NORRATEC.Mvvm.Enums
{
	public enum TransitionType
	{
		None,
		Default,
		PushFromTop,
		PushFromBottom,
		PushFromLeft,
		PushFromRight,
		FadeIn,
		Previous = 666
	}
}
