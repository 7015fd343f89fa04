/*
 * Adds an event to the first editable device calendar after platform-specific permission handling,
 * and reports the outcome through alert dialogs on the current main page. Android requests the
 * calendar permission when it is not granted, and proceeds only if the request is granted. iOS
 * only checks the status: it shows the permission message when the status is Denied and otherwise
 * proceeds. Other platforms proceed directly. The alerts are posted to the main thread without
 * being awaited, so the method can return before the user dismisses them. An exception anywhere
 * shows the error message instead.
 */
using NORRATEC.Interfaces;
using Plugin.Calendars;
using Plugin.Calendars.Abstractions;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System;
using System.Linq;
using Xamarin.Forms;

namespace NORRATEC.Services
{
    public class CalendarService : ICalendarService
    {
        public async System.Threading.Tasks.Task AddToCalendarAsync(CalendarEvent calendarEvent, ICalendarMessages calendarMessages)
        {
            try
            {
                var hasCalendarAccess = false;
                // The status is read once up front, and each platform branch below interprets it
                // differently.
                var permissionStatus = await CrossPermissions.Current.CheckPermissionStatusAsync<CalendarPermission>();

                switch (Device.RuntimePlatform)
                {
                    case Device.Android:
                        {
                            if (permissionStatus != PermissionStatus.Granted)
                            {
                                var newStatus = await CrossPermissions.Current.RequestPermissionAsync<CalendarPermission>();
                                hasCalendarAccess = newStatus == PermissionStatus.Granted;
                            }
                            else
                            {
                                hasCalendarAccess = true;
                            }
                            break;
                        }
                    case Device.iOS:
                        {
                            // Only Denied blocks on iOS; any other status, including an
                            // undetermined one, proceeds without a request here.
                            if (permissionStatus == PermissionStatus.Denied)
                            {
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Calendar permission", calendarMessages.PermissionMessage, "OK");
                                });
                                break;
                            }
                            hasCalendarAccess = true;
                            break;
                        }

                    default:
                        hasCalendarAccess = true;
                        break;
                }

                if (hasCalendarAccess)
                {
                    // Picks the first calendar with CanEditEvents. If there is none, nothing is
                    // added and no message appears.
                    var calendar = (await CrossCalendars.Current.GetCalendarsAsync()).FirstOrDefault(x => x.CanEditEvents);
                    if (calendar != default(Calendar))
                    {
                        // Passes the caller's event unchanged to the plugin.
                        await CrossCalendars.Current.AddOrUpdateEventAsync(calendar, calendarEvent);

                        Device.BeginInvokeOnMainThread(() =>
                        {
                            Xamarin.Forms.Application.Current.MainPage.DisplayAlert(String.Empty, calendarMessages.AddedToCalendarMessage, "OK");
                        });
                    }
                }
            }
            catch
            {
                // The bare catch turns any failure, whether permission, calendar lookup or event
                // save, into the same error alert.
                Device.BeginInvokeOnMainThread(() =>
                {
                    Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error", calendarMessages.ErrorMessage, "OK");
                });
            }
        }
    }
}
