namespace NORRATEC.Logging.Abstractions.Enums;

/// <summary>
/// Kind of change in the navigation flow
/// </summary>
public enum Flow
{
    /// <summary>
    /// Page pushed on the navigation stack
    /// </summary>
    Push,

    /// <summary>
    /// Page popped from the navigation stack
    /// </summary>
    Pop,

    /// <summary>
    /// Popup page pushed
    /// </summary>
    Pushed,

    /// <summary>
    /// Popup page popped
    /// </summary>
    Popped,

    /// <summary>
    /// Page being popped
    /// </summary>
    Popping
}
