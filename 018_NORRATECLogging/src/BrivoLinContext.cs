/*
 * Holds the context saved with an error report: a chain of call sites, the navigation flow and an
 * optional message. The copy constructor fills new collections from another context, so a copy can
 * gain causes without changing its source.
 */
using System.Collections.Generic;
using NORRATEC.Extensions.Collections.Concurrent;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Logging.Abstractions.Models;

namespace NORRATEC.Logging
{
        public class BrivoLinContext : IAppContext
        {
            private readonly List<Cause> _causalityChain;
            private readonly ConcurrentList<FlowChange> _navigationFlow;

            public IReadOnlyCollection<FlowChange> NavigationFlow => _navigationFlow;

            public IReadOnlyCollection<Cause> CausalityChain => _causalityChain;

            public string? AdditionalMessage { get; set; }

            public BrivoLinContext()
            {
                _causalityChain = new List<Cause>();
                _navigationFlow = new ConcurrentList<FlowChange>();
            }
            /// <summary>
            /// Chaining to this() creates both collections before AddRange fills them.
            /// </summary>
            public BrivoLinContext(IAppContext appContext) : this()
            {
                _causalityChain.AddRange(appContext.CausalityChain);
                _navigationFlow.AddRange(appContext.NavigationFlow);
            }

            /// <summary>
            /// Each call adds one cause at the end, and duplicates are kept, so a chain reads in
            /// the order the calls were made.
            /// </summary>
            public void AddCausalityChain(string? member, string? file, int line)
            {
                _causalityChain.Add(new Cause
                {
                    File = file,
                    Member = member,
                    Line = line
                });
            }

            /// <summary>
            /// The whole navigation flow is replaced by the given collection rather than added to
            /// it.
            /// </summary>
            public void SetFlow(IReadOnlyCollection<FlowChange> flow)
            {
                _navigationFlow.ReplaceWith(flow);
            }
        }
}
