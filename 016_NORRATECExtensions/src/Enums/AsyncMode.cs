namespace NORRATEC.Extensions.Enums
{
    /// <summary>
    /// How AsyncHelper runs a task it fires and forgets.
    /// </summary>
    public enum AsyncMode
    {
        /// <summary>
        /// Started on the calling thread; the continuation keeps the caller's context.
        /// </summary>
        Default,

        /// <summary>
        /// Started on the thread pool with the helper's token; not started once the helper is disposed.
        /// </summary>
        Cancellable,

        /// <summary>
        /// Awaited with ConfigureAwait(false).
        /// </summary>
        ConfigureAwait,

        /// <summary>
        /// Waits until the previous run of this mode has completed, then runs.
        /// </summary>
        WaitForRunToComplete,

        /// <summary>
        /// While a run of this mode is going, a new task takes the place of the one waiting after it,
        /// so only the newest runs next.
        /// </summary>
        Swap,

        /// <summary>
        /// Not awaited by the caller, but the continuation keeps the caller's context.
        /// </summary>
        UnawaitedButCaptured,

        /// <summary>
        /// Started on the main thread.
        /// </summary>
        MainThread,

        /// <summary>
        /// The continuation comes back to the caller's (UI) context.
        /// </summary>
        ContinueOnUiThread
    }
}
