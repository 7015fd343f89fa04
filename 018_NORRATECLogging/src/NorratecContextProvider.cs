/*
 * Keeps one shared context whose navigation flow follows the subject. It hands out copies so that
 * call sites and messages added for one error do not build up in the shared context.
 */
using System.Collections.Generic;
using NORRATEC.Extensions;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Logging.Abstractions.Models;
using NORRATEC.Logging.Subjects;

namespace NORRATEC.Logging
{
    public class NorratecContextProvider : IAppContextProvider
    {
        private readonly BrivoLinContext _appContext;

        public NorratecContextProvider(NavigationFlowSubject navigationFlowSubject)
        {
            _appContext = new BrivoLinContext();
            // Each time the subject publishes, the whole flow held by the shared context is
            // replaced.
            navigationFlowSubject.AsyncSubscribe(UpdateContextWithFlowChanges);
        }

        private void UpdateContextWithFlowChanges(IReadOnlyCollection<FlowChange> flow)
        {
            _appContext.SetFlow(flow);
        }

        public IAppContext GetAppContext() => new BrivoLinContext(_appContext);
    }
}
