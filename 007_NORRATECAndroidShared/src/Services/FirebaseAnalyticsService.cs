/*
 * Forwards user ids and events to Firebase Analytics for the current activity, turning event
 * parameters into an Android Bundle. PutToBundle maps each .NET value to the Bundle type that
 * holds its full range, recursing for nested parameter lists. It throws on types it does not know,
 * which aborts the whole event.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Firebase.Analytics;
using NORRATEC.Extensions;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;
using Xamarin.Essentials;

namespace NORRATEC.Android.Shared.Services
{
    public class FirebaseAnalyticsService : IFirebaseAnalyticsService
    {
        public void SetUserId(long userId)
        {
            FirebaseAnalytics.GetInstance(Platform.CurrentActivity).SetUserId(userId.ToString());
        }

        public void ClearUserId()
        {
            // Passing null removes the user id from later events.
            FirebaseAnalytics.GetInstance(Platform.CurrentActivity).SetUserId(null);
        }

        public void LogEvent(string eventId, IEnumerable<FirebaseAnalyticsParameter> parameters)
        {
            // Null or empty parameters log the event with no Bundle.
            if (parameters.IsNullOrEmpty())
            {
                FirebaseAnalytics.GetInstance(Platform.CurrentActivity).LogEvent(eventId, null);
                return;
            }

            // The Bundle is disposed when the method returns, after LogEvent has used it.
            using var bundle = new Bundle();
            foreach (var parameter in parameters)
            {
                PutToBundle(bundle, parameter.Name, parameter.Value);
            }
            FirebaseAnalytics.GetInstance(Platform.CurrentActivity).LogEvent(eventId, bundle);
        }

        private static void PutToBundle(Bundle bundle, string name, object value)
        {
            switch (value)
            {
                case bool boolValue:
                    bundle.PutBoolean(name, boolValue);
                    break;
                // Java bytes are signed, so a byte up to 255 is widened to short; the unsigned
                // types below likewise go one size up.
                case byte byteValue:
                    bundle.PutShort(name, byteValue);
                    break;
                case sbyte sbyteValue:
                    bundle.PutByte(name, sbyteValue);
                    break;
                case short shortValue:
                    bundle.PutShort(name, shortValue);
                    break;
                case ushort ushortValue:
                    bundle.PutInt(name, ushortValue);
                    break;
                case int intValue:
                    bundle.PutInt(name, intValue);
                    break;
                case uint uintValue:
                    bundle.PutLong(name, uintValue);
                    break;
                case long longValue:
                    bundle.PutLong(name, longValue);
                    break;
                case ulong ulongValue:
                    // Values above 9223372036854775807, the largest Java long, throw rather than
                    // wrapping to a negative number.
                    if (ulongValue > Java.Lang.Long.MaxValue)
                    {
                        throw new OverflowException();
                    }
                    bundle.PutLong(name, (long)ulongValue);
                    break;
                case float floatValue:
                    bundle.PutFloat(name, floatValue);
                    break;
                case double doubleValue:
                    bundle.PutDouble(name, doubleValue);
                    break;
                case decimal decimalValue:
                    // Decimals become doubles and may lose digits, since a double keeps only about
                    // 15 to 17 significant digits against up to 28 or 29 in a decimal.
                    bundle.PutDouble(name, decimal.ToDouble(decimalValue));
                    break;
                case string stringValue:
                    bundle.PutString(name, stringValue);
                    break;
                // Each inner list becomes its own Bundle, filled by recursion, and the lists are
                // stored together as a parcelable array under the name.
                case IEnumerable<IEnumerable<FirebaseAnalyticsParameter>> nestedCollection:
                    var bundles = new List<IParcelable>();
                    foreach (var nestedParameters in nestedCollection)
                    {
                        var bundleItem = new Bundle();
                        foreach (var nestedParameter in nestedParameters)
                        {
                            PutToBundle(bundleItem, nestedParameter.Name, nestedParameter.Value);
                        }
                        bundles.Add(bundleItem);
                    }
                    bundle.PutParcelableArray(name, bundles.ToArray());
                    break;
                // Type patterns never match null, so a null value reaches this case and is stored
                // as an empty string.
                case null:
                    bundle.PutString(name, string.Empty);
                    break;
                default:
                    // Any other type, such as a DateTime, throws.
                    throw new ArgumentOutOfRangeException(nameof(value), value.GetType().FullName + " is not supported");
            }
        }
    }
}
