namespace NORRATEC.Mvvm.Validation
{
    /// <summary>
    /// How serious a validation message is.
    /// </summary>
    public enum ValidationMessageType
    {
        /// <summary>
        /// A message containing information
        /// </summary>
		Info,
        /// <summary>
        /// A message containing a warning
        /// </summary>
		Warning,
        /// <summary>
        /// A message containing an error
        /// </summary>
		Error
    }
}
