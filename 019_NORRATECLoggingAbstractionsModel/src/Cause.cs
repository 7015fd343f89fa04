namespace NORRATEC.Logging.Abstractions.Models;

/// <summary>
/// Call site that took part in a logged error
/// </summary>
public class Cause
{
    /// <summary>
    /// Source file of the call site
    /// </summary>
    public string? File { get; set; }

    /// <summary>
    /// Member of the call site
    /// </summary>
    public string? Member { get; set; }

    /// <summary>
    /// Line of the call site
    /// </summary>
    public int Line { get; set; }
}
