/*
 * Two bases for service assignments that take no argument, both built on
 * TransparentServiceAssignment with the argument type fixed to object?. The three-parameter form
 * leaves payload-to-model conversion to subclasses. The two-parameter form uses T as both the
 * payload and the model, and returns each payload unchanged. In both, the constructors only
 * forward to the base class.
 */
using ApiService.Common.Interfaces;
using ApiService.Core.Interfaces;
using NORRATEC.Extensions.Subjects;
using System.Threading;
using System.Threading.Tasks;

namespace ApiService.Core.Assignments
{
    public abstract class ArgumentlessTransparentServiceAssignment<TSubject, T, TResponse>
        : TransparentServiceAssignment<TSubject, T, TResponse, object?>
        where TSubject : NorratecSubject<T>
    {
        protected ArgumentlessTransparentServiceAssignment(
            TSubject subject,
            T defaultValue,
            IRequestHandler requestHandler,
            IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider)
            : base(subject, defaultValue, requestHandler, serviceAssignmentSemaphoreProvider)
        {
        }
    }

    /// <summary>
    /// With TResponse equal to T, subclasses need no conversion step of their own.
    /// </summary>
    public abstract class ArgumentlessTransparentServiceAssignment<TSubject, T>
        : TransparentServiceAssignment<TSubject, T, T, object?>
        where TSubject : NorratecSubject<T>
    {
        protected ArgumentlessTransparentServiceAssignment(
            TSubject subject,
            T defaultValue,
            IRequestHandler requestHandler,
            IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider)
            : base(subject, defaultValue, requestHandler, serviceAssignmentSemaphoreProvider)
        {
        }

        /// <summary>
        /// Completes synchronously by wrapping the payload in a ValueTask, so no Task is allocated.
        /// The argument, the cancellation token and forceRefresh are ignored.
        /// </summary>
        protected override ValueTask<T> ConvertPayloadToModelAsync(
            T payload,
            object? argument,
            CancellationToken cancellationToken,
            bool forceRefresh) =>
            new ValueTask<T>(payload);
    }
}
