/*
 * Sends app events to the Facebook SDK's events logger for the supported event kinds, creating
 * that logger from the current activity on first use. Each event is logged under the name the enum
 * description extension yields for its value, with a value of 1; only the search event can carry
 * an extra parameter.
 */
using System;
using Android.OS;
using CrossGeeks.Facebook.AppEvents;
using NORRATEC.Extensions;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using Plugin.CurrentActivity;
using Xamarin.Forms;

namespace NORRATEC.Android.Shared.Services
{
    public class AndroidFacebookEventLogger : INativeFacebookEventLogger
    {
        private AppEventsLogger _eventsLogger;

        public void LogEvent(FacebookEventType eventType, string payload = null)
        {
            // Created on the first call rather than in a constructor, so the current activity must
            // exist by then; later calls reuse this logger even if the activity changes.
            if (_eventsLogger is null)
            {
                _eventsLogger = AppEventsLogger.NewLogger(CrossCurrentActivity.Current.Activity);
            }

            switch (eventType)
            {
                case FacebookEventType.CompletedRegistration:
                case FacebookEventType.Contact:
                case FacebookEventType.FindLocation:
                case FacebookEventType.SubscribeMarketing:
                case FacebookEventType.AddToWishList:
                case FacebookEventType.ViewContent:
                case FacebookEventType.Login:
                {
                    _eventsLogger.LogEvent(eventType.GetEnumValueDescription(), 1d);
                    break;
                }
                case FacebookEventType.SearchPage:
                {
                    // A null or empty payload logs the search event without the Page parameter.
                    if (!string.IsNullOrEmpty(payload))
                    {
                        using var bundle = new Bundle();
                        bundle.PutString("Page", payload);

                        _eventsLogger.LogEvent(eventType.GetEnumValueDescription(), 1d, bundle);
                    }
                    else
                    {
                        _eventsLogger.LogEvent(eventType.GetEnumValueDescription(), 1);
                    }

                    break;
                }
                // Any enum value not listed above throws instead of being logged.
                default:
                {
                    throw new ArgumentOutOfRangeException(nameof(eventType), $"{eventType} is not supported."); 
                }
            }
        }
    }
}
