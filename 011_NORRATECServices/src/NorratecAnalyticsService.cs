/*
 * Sends analytics to Firebase through an injected service, gated by a flag fixed at construction
 * and by the app's Firebase-initialized setting, which is checked on every call. Screen tracking
 * subscribes to the navigation flow subject and turns pages being shown into screen-view events
 * routed through LogEvent, so those events pass the same gates. Every public method except Dispose
 * logs and swallows its own exceptions, so analytics failures do not reach callers. The screen
 * subscription lives in a composite disposable that Dispose releases.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using ApiService.Core.Authentication.Abstraction;
using NORRATEC.Extensions;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Logging.Subjects;
using NORRATEC.Interfaces.Models.Analytics;
using NORRATEC.Logging.Abstractions.Enums;

namespace NORRATEC.Services
{
    public sealed class NorratecAnalyticsService : INorratecAnalyticsService, IDisposable
    {
        private readonly CompositeDisposable _disposable;
        private readonly IAppInstanceSettings _appInstanceSettings;
        private readonly IFirebaseAnalyticsService _firebaseAnalyticsService;
        private readonly ILogger _logger;
        private readonly NavigationFlowSubject _navigationFlowSubject;

        private readonly bool _isAnalyticsEnabled;

        private bool _isDisposed;
        private bool _isScreenTrackingStarted;

        /// <summary>
        /// Работа с Firebase Analytics
        /// </summary>
        public NorratecAnalyticsService(IFirebaseAnalyticsService firebaseAnalyticsService,
            IAppInstanceSettings appInstanceSettings,
            ILogger logger,
            NavigationFlowSubject navigationFlowSubject,
            IAppSecrets appSecrets)
        {
            _firebaseAnalyticsService = firebaseAnalyticsService;
            _appInstanceSettings = appInstanceSettings;
            _logger = logger;
            _navigationFlowSubject = navigationFlowSubject;
            // Fixed for the instance's lifetime: analytics stays off if a debugger is attached at
            // construction or the secrets disable it, and attaching a debugger later changes
            // nothing.
            _isAnalyticsEnabled = Debugger.IsAttached == false && appSecrets.IsAnalyticsEnabled;

            _disposable = new CompositeDisposable();
        }

        public void StartScreenTracking()
        {
            try
            {
                // The started flag prevents a second subscription. Firebase initialization is
                // checked on each call, so a call made before initialization returns without
                // setting the flag and a later call can still start tracking.
                if (_isAnalyticsEnabled == false || _isScreenTrackingStarted || _appInstanceSettings.IsFirebaseAnalyticsInitialized == false)
                    return;

                // Only the newest change in each navigation batch is used, and only a page or popup
                // being shown, with the sender name used for both screen fields; empty batches are
                // skipped.
                _navigationFlowSubject
                    .Where(flowChanges => flowChanges.IsNullOrEmpty() == false)
                    .Select(flowChanges => flowChanges.Last())
                    .Where(flowChange => flowChange.Flow == Flow.Push || flowChange.Flow == Flow.Pushed)
                    .AsyncSubscribe(flowChange => LogEvent(new ScreenViewNorratecAnalyticsEvent(flowChange.SenderName, flowChange.SenderName)), _disposable);

                // Set only after subscribing succeeds; if subscribing throws, the error is logged
                // and the flag stays false.
                _isScreenTrackingStarted = true;
            }
            catch (Exception ex)
            {
                _logger.Log(ex);
            }
        }

        public void SetUserId(long userId)
        {
            try
            {
                if (_isAnalyticsEnabled == false || _appInstanceSettings.IsFirebaseAnalyticsInitialized == false)
                    return;

                _firebaseAnalyticsService.SetUserId(userId);
            }
            catch (Exception ex)
            {
                _logger.Log(ex);
            }
        }

        public void ClearUserId()
        {
            try
            {
                if (_isAnalyticsEnabled == false || _appInstanceSettings.IsFirebaseAnalyticsInitialized == false)
                    return;

                _firebaseAnalyticsService.ClearUserId();
            }
            catch (Exception ex)
            {
                _logger.Log(ex);
            }
        }

        public void LogEvent(NorratecAnalyticsEventBase analyticsEvent)
        {
            try
            {
                if (_isAnalyticsEnabled == false || _appInstanceSettings.IsFirebaseAnalyticsInitialized == false)
                    return;

                // The event type and the event's own data are converted to Firebase's event name
                // and parameter list before the call.
                var firebaseEventName = analyticsEvent.EventType.ToFirebaseAnalyticsEventName();
                var firebaseParameters = analyticsEvent.ToFirebaseAnalyticsParameters();

                _firebaseAnalyticsService.LogEvent(firebaseEventName, firebaseParameters);
            }
            catch (Exception ex)
            {
                _logger.Log(ex);
            }
        }

        public void LogEvent(string eventId, IEnumerable<FirebaseAnalyticsParameter> parameters)
        {
            try
            {
                if (_isAnalyticsEnabled == false || _appInstanceSettings.IsFirebaseAnalyticsInitialized == false)
                    return;

                // eventId and parameters are sent unchanged, with no conversion.
                _firebaseAnalyticsService.LogEvent(eventId, parameters);
            }
            catch (Exception ex)
            {
                _logger.Log(ex);
            }
        }

        /// <summary>
        /// A repeat Dispose does nothing. Disposing the composite ends screen tracking, and since
        /// _isScreenTrackingStarted stays true, StartScreenTracking will not subscribe again.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_isDisposed)
                return;

            if (disposing)
            {
                _disposable.Dispose();
            }

            _isDisposed = true;
        }

        public void Dispose() => Dispose(true);
    }

}
