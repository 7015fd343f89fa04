using System;
using ApiService.Common.DTO;

namespace ApiService.Common.Extensions
{
    public static class ServiceResultExtensions
    {
        /// <summary>
        /// Throws when the result is not a success: the caught exception when there is one,
        /// otherwise an exception naming the context and the status.
        /// </summary>
        public static void ThrowIfFailed<T>(this ServiceResult<T> serviceResult, string context = null)
        {
            if (serviceResult.IsSuccess)
            {
                return;
            }

            throw serviceResult.Exception
                ?? new InvalidOperationException($"{context ?? "Request"} failed with status {serviceResult.ResponseCode}.");
        }
    }
}
