namespace NORRATEC.Interfaces.Models
{
    public readonly struct FacebookSettings
    {
        /// <summary>
        /// Nullable although the constructor takes an int: only default(FacebookSettings) leaves it
        /// null.
        /// </summary>
        public int? AppId { get; }

        public FacebookSettings(int appId) => AppId = appId;

        /// <summary>
        /// Facebook sign-in can be used only with an app id.
        /// </summary>
        public bool CanUse => AppId.HasValue;
    }
}
