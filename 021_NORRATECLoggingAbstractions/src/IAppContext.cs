using System.Collections.Generic;
using NORRATEC.Logging.Abstractions.Models;

namespace NORRATEC.Logging.Abstractions
{
    /// <summary>
    /// State of the app attached to a logged error: navigation flow and call sites.
    /// </summary>
    public interface IAppContext
    {
        IReadOnlyCollection<FlowChange> NavigationFlow { get; }

        IReadOnlyCollection<Cause> CausalityChain { get; }

        string? AdditionalMessage { get; set; }

        void AddCausalityChain(string? member, string? file, int line);
    }
}
