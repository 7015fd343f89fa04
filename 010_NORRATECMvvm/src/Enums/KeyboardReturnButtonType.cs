/*
 * Names five keyboard return button kinds, with Default as value zero.
 */
namespace NORRATEC.Mvvm.Enums
{
	public enum KeyboardReturnButtonType
	{
		Default,
		Go,
		Next,
		Done,
		Send,
	}
}
