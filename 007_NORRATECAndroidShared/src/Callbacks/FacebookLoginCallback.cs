using NORRATEC.Interfaces.Models;
using Java.Lang;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;

namespace NORRATEC.Android.Shared.Callbacks
{
    /// <summary>
    /// Facebook login callback.
    /// </summary>
    public class FacebookLoginCallback : Object, IFacebookCallback
    {
        private readonly System.Action<FacebookLoginResult> _resultCallback;

        /// <summary>
        /// The constructor that takes the callback as a parameter.
        /// </summary>
        /// <param name="resultCallback">The result callback.</param>
        public FacebookLoginCallback(System.Action<FacebookLoginResult> resultCallback)
        {
            _resultCallback = resultCallback;
        }

        /// <summary>
        /// The method invoked when we cancel.
        /// </summary>
        public void OnCancel()
        {
            // Cancellation is surfaced as an OperationCanceledException result, so callers see
            // every outcome through the same callback rather than an unfinished wait.
            _resultCallback(new FacebookLoginResult(new System.OperationCanceledException()));
        }

        /// <summary>
        /// The method invoked when some error is provided by Facebook.
        /// </summary>
        /// <param name="error">The Facebook error.</param>
        public void OnError(FacebookException error)
        {
            _resultCallback(new FacebookLoginResult(error));
        }

        /// <summary>
        /// The method invoked when success has been returned from Facebook.
        /// </summary>
        /// <param name="result">The result.</param>
        public void OnSuccess(Object result)
        {
            // Anything other than a LoginResult, including null, is reported as an
            // ArgumentNullException result instead of throwing inside the Java callback.
            if (!(result is LoginResult loginResult))
            {
                // Only this path tolerates a null callback; the other paths invoke it directly and
                // would throw if it was null.
                _resultCallback?.Invoke(
                    new FacebookLoginResult(new System.ArgumentNullException(
                        $"{nameof(result)} argument of {nameof(OnSuccess)} is null")));
                return;
            }
            
            // A missing AccessToken object and a blank token string are treated alike, so success
            // is only reported with a usable token.
            var accessToken = loginResult.AccessToken?.Token;
            if (string.IsNullOrWhiteSpace(accessToken))
            {
                _resultCallback(new FacebookLoginResult(new System.ArgumentNullException(
                    "There is no access token")));
                return;
            }

            _resultCallback(new FacebookLoginResult(accessToken));
        }
    }
}
