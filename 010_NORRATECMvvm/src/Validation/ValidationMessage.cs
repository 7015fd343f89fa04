namespace NORRATEC.Mvvm.Validation
{
    /// <summary>
    /// One validation message and the field it belongs to.
    /// </summary>
    public class ValidationMessage
    {
        /// <summary>
        /// The field's display name; messages are cleared per field by this name.
        /// </summary>
        public string DisplayName { get; set; }

        public string Message { get; set; }

        public ValidationMessageType Type { get; set; }
    }
}
