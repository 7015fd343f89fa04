namespace NORRATEC.Mvvm.Validation
{
	/// <summary>
	/// When validation runs; None means only when called.
	/// </summary>
	public enum ValidationTrigger
	{
		None,
		LostFocus,
		ValueChanged,
		/// <summary>
		/// No validation behaviour is attached; the caller validates.
		/// </summary>
		Manual,
	}
}
