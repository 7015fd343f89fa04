using Xamarin.Facebook;

namespace NORRATEC.Android.Shared.Services
{
    /// <summary>
    /// Provide the facebook callback manager for Android.
    /// </summary>
    public class AndroidFacebookCallbackManager
    {
        /// <summary>
        /// Created lazily and shared for the process, so the login button registration and the
        /// activity result forwarding use the same manager.
        /// </summary>
        private static ICallbackManager _current;

        /// <summary>
        /// Gets the instance of the callback manager.
        /// </summary>
        public static ICallbackManager Current =>
            _current ?? (_current = CallbackManagerFactory.Create());
    }
}
