using System;
using System.Collections.Generic;

namespace NORRATEC.Mvvm.Validation
{
    /// <summary>
    /// The outcome of a validation or a reset: whether the value is valid and its messages.
    /// </summary>
    public class ValidationResultEventArgs : EventArgs
    {
        public ValidationResultEventArgs(bool isValid, IReadOnlyList<ValidationMessage> errors)
        {
            IsValid = isValid;
            Errors = errors;
        }

        public bool IsValid { get; }

        public IReadOnlyList<ValidationMessage> Errors { get; }
    }
}
