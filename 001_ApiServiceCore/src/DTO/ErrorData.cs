/*
 * Immutable pair of a response status and message, both set only through the constructor.
 */
using ApiService.Core.Enums;

namespace ApiService.Core.DTO
{
    public class ErrorData
    {
        public string ErrorMessage { get;  }
        public ResponseStatus ErrorStatus { get; }

        public ErrorData(ResponseStatus error, string errorMessage)
        {
            ErrorStatus = error;
            ErrorMessage = errorMessage;
        }
    }
}
