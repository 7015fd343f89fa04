using System;
using System.Collections.Generic;
using NORRATEC.Logging.Abstractions.Models;

namespace NORRATEC.Logging.Abstractions
{
    /// <summary>
    /// Stream of the whole navigation flow, updated on each page change.
    /// </summary>
    public interface INavigationFlowSubject : IObservable<IReadOnlyList<FlowChange>>
    {
        void OnNext(FlowChange value);

        void Push(Type pageType);

        void Pop(Type pageType);
    }
}
