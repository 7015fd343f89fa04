using System;

namespace NORRATEC.Logging.Abstractions.Models;

/// <summary>
/// Data holder capturing change in flow for a logger
/// </summary>
public record FlowChange
{
    /// <summary>
    /// Logger type
    /// </summary>
    public string SenderType { get; }

    /// <summary>
    /// Logger type name
    /// </summary>
    public string SenderName { get; }

    /// <summary>
    /// New flow
    /// </summary>
    public Enums.Flow Flow { get; }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="senderType">Logger type</param>
    /// <param name="flow">New flow</param>
    public FlowChange(Type senderType, Enums.Flow flow)
    {
        // A null senderType throws here; the ! only silences the compiler, since FullName may
        // still be null for generic parameters.
        SenderType = senderType.FullName!;
        // Name drops the namespace, so distinct loggers can share one SenderName.
        SenderName = senderType.Name;
        Flow = flow;
    }
}
