/*
 * Logs Facebook app events and runs a web-only Facebook login from the current activity, turning
 * the callback-based login into an awaitable task. Login wires a LoginButton to the shared
 * callback manager and a FacebookLoginCallback, which sets the task's result and disposes the
 * button.
 */
using System.Threading.Tasks;
using NORRATEC.Android.Shared.Callbacks;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models;
using Xamarin.Facebook;
using Xamarin.Facebook.AppEvents;
using Xamarin.Facebook.Login;
using Xamarin.Facebook.Login.Widget;
using Android.OS;
using Plugin.CurrentActivity;

namespace NORRATEC.Android.Shared.Services
{
    /// <summary>
    /// Provide the Android implementation of the <see cref="INativeFacebookService"/> interface.
    /// </summary>
    public class AndroidFacebookService : INativeFacebookService
    {
        /// <inheritdoc />
        public void LogEvent(FacebookEventType eventType, string payload = null)
        {
            // A new logger is created on each call for whichever activity is current at that
            // moment.
            var logger = AppEventsLogger.NewLogger(CrossCurrentActivity.Current.Activity);
            // Each event is logged under its enum member's name with a value of 1; event types
            // without a case below log nothing.
            switch (eventType)
            {
                case FacebookEventType.AddToCart:
                    logger.LogEvent(FacebookEventType.AddToCart.ToString(), 1);
                    break;
                case FacebookEventType.InitiatedCheckout:
                    logger.LogEvent(FacebookEventType.InitiatedCheckout.ToString(), 1);
                    break;
                case FacebookEventType.Purchased:
                    logger.LogEvent(FacebookEventType.Purchased.ToString(), 1);
                    break;
                case FacebookEventType.Viewed:
                    // Only Viewed uses the payload, attached as a "Page" parameter; the other
                    // cases ignore it.
                    if (!string.IsNullOrEmpty(payload))
                    {
                        var bundle = new Bundle();
                        bundle.PutString("Page", payload);
                        logger.LogEvent(FacebookEventType.Viewed.ToString(), 1, bundle);
                    }
                    else
                    {
                        logger.LogEvent(FacebookEventType.Viewed.ToString(), 1);
                    }
                    break;
                case FacebookEventType.Searched:
                    logger.LogEvent(FacebookEventType.Searched.ToString(), 1);
                    break;
            }
        }

        /// <inheritdoc />
        public Task<FacebookLoginResult> LaunchFacebookWebLoginAsync(string urlToOpen)
        {
            var readPermissions = new[] { "public_profile", "email" };
            // The returned task completes only when the login callback fires.
            var tcs = new TaskCompletionSource<FacebookLoginResult>();
            // WebOnly makes the login run in the web dialog rather than another login flow.
            var loginButton = new LoginButton(Xamarin.Essentials.Platform.CurrentActivity)
            {
                LoginBehavior = LoginBehavior.WebOnly
            };
            loginButton.SetPermissions(readPermissions);
            var facebookCallback = new FacebookLoginCallback(loginResult =>
            {
                tcs.SetResult(loginResult);
                loginButton.Dispose();
            });
            // The callback is registered before the click so it is in place when results come back
            // through the shared manager.
            loginButton.RegisterCallback(AndroidFacebookCallbackManager.Current, facebookCallback);
            loginButton.PerformClick();

            return tcs.Task;
        }
    }
}
