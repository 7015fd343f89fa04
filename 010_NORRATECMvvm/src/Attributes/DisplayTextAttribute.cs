using System;

namespace NORRATEC.Mvvm.Attributes
{

	/// <summary>
	/// Used to display custom texts in UI for Enum values
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class DisplayTextAttribute : Attribute
	{
		/// <summary>
		/// The text shown in the UI in place of the value's name.
		/// </summary>
		public string Text { get; private set; }
		
		public DisplayTextAttribute(string displayText)
		{
			this.Text = displayText;
		}
	}
}
