/*
 * Fixes the argument type of ServiceAssignment to object? so that subclasses serve requests that
 * take no argument. The constructor hands the subject, default value, request handler and
 * semaphore provider straight to the base class.
 */
using ApiService.Common.Interfaces;
using ApiService.Core.Interfaces;
using NORRATEC.Extensions.Subjects;

namespace ApiService.Core.Assignments
{
    public abstract class ArgumentlessServiceAssignment<TSubject, T, TData, TResponse>
        : ServiceAssignment<TSubject, T, TData, TResponse, object?>
        where TSubject : NorratecSubject<T>
    {
        protected ArgumentlessServiceAssignment(
            TSubject subject,
            TData defaultValue,
            IRequestHandler requestHandler,
            IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider)
            : base(subject, defaultValue, requestHandler, serviceAssignmentSemaphoreProvider)
        {
        }
    }
}
