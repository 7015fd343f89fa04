/*
 * Provides assignments whose model type equals the subject's item type. A cached value is returned
 * unchanged, and each fetched model is pushed to the subject as a single item. The second class
 * also fixes the response type to the item type, for payloads that already are the model.
 */
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using NORRATEC.Extensions.Subjects;
using ApiService.Common.Interfaces;

namespace ApiService.Core.Assignments
{
    public abstract class TransparentServiceAssignment<TSubject, T, TResponse, TArg> : ServiceAssignment<TSubject, T, T, TResponse, TArg> where TSubject : NorratecSubject<T>
    {
        protected TransparentServiceAssignment(TSubject subject, T defaultValue, IRequestHandler requestHandler, IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider)
            : base(subject, defaultValue, requestHandler, serviceAssignmentSemaphoreProvider)
        {
        }

        protected override T OnRetrievedFromCache(T result)
        {
            return result;
        }

        protected override void OnData(T data)
        {
            // Publishes whatever the conversion returned, even a default value, as one emission.
            _subject.OnNext(data);
        }
    }

    public abstract class TransparentServiceAssignment<TSubject, T, TArg> : TransparentServiceAssignment<TSubject, T, T, TArg>
        where TSubject : NorratecSubject<T>
    {
        protected TransparentServiceAssignment(TSubject subject, T defaultValue, IRequestHandler requestHandler, IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider)
            : base(subject, defaultValue, requestHandler, serviceAssignmentSemaphoreProvider)
        {
        }
    }
}
