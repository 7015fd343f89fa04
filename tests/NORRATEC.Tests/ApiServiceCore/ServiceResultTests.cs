/*
 * Checks three parts of ServiceResult's contract: when a result counts as a success, how Map
 * carries the status, message, exception and raw response into a new response type, and how
 * ThrowIfFailed behaves on a success, on a caught exception and on a bare failure status. Every
 * result is built directly through the constructors, so no HTTP call is involved.
 */
using System;
using ApiService.Common.DTO;
using ApiService.Common.Enums;
using ApiService.Common.Extensions;
using Xunit;

namespace NORRATEC.Tests.ApiServiceCore
{
    public class ServiceResultTests
    {
        /// <summary>
        /// Each row gives the status code, whether an exception is attached, and the expected
        /// IsSuccess. NoContent and NeverCalled pass just as Success does, while MultipleChoices
        /// and UnknownError fail. An attached exception turns even Success into a failure.
        /// </summary>
        [Theory]
        [InlineData(HttpResponseStatusCode.Success, false, true)]
        [InlineData(HttpResponseStatusCode.NoContent, false, true)]
        [InlineData(HttpResponseStatusCode.NeverCalled, false, true)]
        [InlineData(HttpResponseStatusCode.MultipleChoices, false, false)]
        [InlineData(HttpResponseStatusCode.UnknownError, false, false)]
        [InlineData(HttpResponseStatusCode.Success, true, false)]
        public void Only_a_2xx_or_local_result_without_an_exception_is_a_success(HttpResponseStatusCode code, bool withException, bool expected)
        {
            var result = new ServiceResult<string>("data", code, null, withException ? new InvalidOperationException() : null);

            Assert.Equal(expected, result.IsSuccess);
        }

        [Fact]
        public void Map_keeps_the_status_and_error_and_converts_or_drops_the_response()
        {
            var failure = new InvalidOperationException();
            // The fifth argument is the raw response, and the converted result must carry it
            // through unchanged.
            var result = new ServiceResult<string>("12", HttpResponseStatusCode.Conflict, "busy", failure, "raw");

            var converted = result.Map(int.Parse);
            // Map with no converter yields the target type's default value, so the dropped
            // response reads false for bool.
            var dropped = result.Map<bool>();

            Assert.Equal((12, HttpResponseStatusCode.Conflict, "busy", failure, "raw"),
                (converted.Response, converted.ResponseCode, converted.Message, converted.Exception, converted.RawResponse));
            Assert.Equal((false, HttpResponseStatusCode.Conflict, failure), (dropped.Response, dropped.ResponseCode, dropped.Exception));
        }

        [Fact]
        public void ThrowIfFailed_throws_the_caught_exception_or_one_naming_the_context_and_status()
        {
            var failure = new TimeoutException();

            // A Created result must not throw, so the test goes on only if this call returns.
            new ServiceResult<int>(5, HttpResponseStatusCode.Created).ThrowIfFailed();
            Assert.Same(failure, Assert.Throws<TimeoutException>(() => new ServiceResult<int>(HttpResponseStatusCode.UnknownError, failure).ThrowIfFailed()));
            // With no exception attached, the thrown InvalidOperationException is built from the
            // context string and the status name, and the two Contains checks look for both.
            var error = Assert.Throws<InvalidOperationException>(() => new ServiceResult<int>(HttpResponseStatusCode.NotFound).ThrowIfFailed("TopUp"));
            Assert.Contains("TopUp", error.Message);
            Assert.Contains("NotFound", error.Message);
        }
    }
}
