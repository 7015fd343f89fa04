/*
 * Opens links with a view intent started from the current activity, and both overloads finish
 * synchronously with an already completed task.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Net;
using NORRATEC.Interfaces;
using NORRATEC.Logging.Abstractions;
using Plugin.CurrentActivity;
using Xamarin.Essentials;

namespace NORRATEC.Android.Shared.Services
{
    public class DeepLinksService : IDeepLinksService
    {
        private readonly ILogger _logger;

        public DeepLinksService()
        {
            _logger = Extensions.Fundamentals.Logger;
        }

        /// <summary>
        /// Only a missing handler for the deep link leads to the fallback; any other exception from
        /// the first attempt escapes the call directly, while fallback failures are logged and
        /// swallowed.
        /// </summary>
        public Task OpenAsync(string deepLink, string fallbackLink)
        {
            try
            {
                OpenLink(deepLink);
            }
            catch (ActivityNotFoundException)
            {
                try
                {
                    OpenLink(fallbackLink);
                }
                catch (Exception e)
                {
                    _logger.Log(e);
                }
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Returns true once the activity starts without throwing; any exception is logged and
        /// gives false.
        /// </summary>
        public Task<bool> OpenAsync(string deepLink)
        {
            var isSuccessfull = false;

            try
            {
                OpenLink(deepLink);
                isSuccessfull = true;
            }
            catch (Exception e)
            {
                _logger.Log(e);
            }

            return Task.FromResult(isSuccessfull);
        }

        private void OpenLink(string link)
        {
            var uri = global::Android.Net.Uri.Parse(link);
            using var intent = new Intent(Intent.ActionView, uri);

            var currentActivity = CrossCurrentActivity.Current.Activity;

            currentActivity.StartActivity(intent);
        }
    }
}
