/*
 * Records navigation pushes and pops in order, starting from an empty list. After each change it
 * publishes the full list built up so far.
 */
using System;
using System.Collections.Generic;
using NORRATEC.Extensions.Collections.Concurrent;
using NORRATEC.Extensions.Subjects;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Logging.Abstractions.Enums;
using NORRATEC.Logging.Abstractions.Models;

namespace NORRATEC.Logging.Subjects
{
    public class NavigationFlowSubject : NorratecBehaviorSubject<IReadOnlyList<FlowChange>>, INavigationFlowSubject
    {
        private readonly ConcurrentList<FlowChange> _data;

        public NavigationFlowSubject() : base(new List<FlowChange>().AsReadOnly())
        {
            _data = new ConcurrentList<FlowChange>();
        }

        /// <summary>
        /// Entries are only ever appended. A Pop is stored as a new entry; it does not remove the
        /// matching Push.
        /// </summary>
        public void OnNext(FlowChange value)
        {
            _data.Add(value);
            // Subscribers get the whole history with every change, not just the newest entry.
            base.OnNext(_data.AsReadOnly());
        }

        public void Pop(Type pageType)
        {
            OnNext(new FlowChange(pageType, Flow.Pop));
        }

        public void Push(Type pageType)
        {
              OnNext(new FlowChange(pageType, Flow.Push));
        }
    }
}
