namespace NORRATEC.Logging.Abstractions
{
    /// <summary>
    /// Switches crash reporting on or off.
    /// </summary>
    public interface ILoggingConfiguration
    {
        bool IsAppCenterLoggingEnabled { get; set; }
    }
}
