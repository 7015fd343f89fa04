namespace NORRATEC.Logging.Abstractions
{
    /// <summary>
    /// Hands out the current app context.
    /// </summary>
    public interface IAppContextProvider
    {
        IAppContext GetAppContext();
    }
}
