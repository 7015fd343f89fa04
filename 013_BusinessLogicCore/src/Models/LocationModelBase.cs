/*
 * Immutable location model that holds a location's number, position, address, time zone,
 * per-weekday ordering times and ordering settings. Every value is set once by the protected
 * constructor. OpeningHours, Status, IsFutureOrderingAvailable and CanOrderAhead are not stored:
 * extension methods compute them from this instance on each read. CanOrderNow combines the stored
 * online-ordering status with the computed Status, and subclasses may override it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.Enums;
using ApiService.DTO.Location;
using BusinessLogic.Interfaces.Enums;
using BusinessLogic.Interfaces.FutureOrdering;
using BusinessLogic.Core.Extensions;
using Plugin.Geolocator.Abstractions;
using NORRATEC.Extensions.BaseObjects;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.Models;
using NORRATEC.Extensions.Collections;

namespace BusinessLogic.Core.Models
{
    public abstract class LocationModelBase : NotifyPropertyChanged, IFutureOrderingLocation, ILocationModel
    {
        public int LocationNo { get; }

        public Position Position { get; }

        public string Address { get; }

        public string TimeZoneId { get; }

        public IEnumerable<LocationOrderingTimeInfoModel> OrderingTimeInfo { get; }
        
        public TimeSpan ClosingTimeBuffer { get; }

        /// <summary>
        /// Computed on every access, so repeated reads each run GetOpeningHours again.
        /// </summary>
        public NorratecOpeningHoursModel OpeningHours => this.GetOpeningHours();

        public LocationStatus Status => this.GetLocationStatus();

        public OnlineOrderingStatus OnlineOrderingStatus { get; }

        public int? FutureOrderingMinDaysAhead { get; }
        public int? FutureOrderingMaxDaysAhead { get; }

        public bool IsFutureOrderingAvailable => FutureOrderingExtensions.IsFutureOrderingAvailable(this);
        public TimeSpan OrderAheadBuffer { get; }

        public bool CanOrderAhead => FutureOrderingExtensions.CanOrderAhead(this);

        /// <summary>
        /// Both the online-ordering status and the computed location status must be Open. For
        /// example, a location that is Open while online ordering is not Open gives false.
        /// </summary>
        public virtual bool CanOrderNow => OnlineOrderingStatus == OnlineOrderingStatus.Open && Status == LocationStatus.Open;

        protected LocationModelBase(int locationNo, Position position, string address, string timeZoneId, 
            IEnumerable<LocationOrderingTimeInfoModel> orderingTimeInfo, 
            TimeSpan closingTimeBuffer,
            OnlineOrderingStatus onlineOrderingStatus,
            int? futureOrderingMinDaysAhead,
            int? futureOrderingMaxDaysAhead,
            TimeSpan orderAheadBuffer)
        {
            LocationNo = locationNo;
            Position = position;
            Address = address;
            TimeZoneId = timeZoneId;

            // Entries are de-duplicated by DayOfWeek, so each weekday appears at most once. A null
            // sequence becomes empty, so readers never need a null check.
            OrderingTimeInfo = orderingTimeInfo?.DistinctBy(timeInfo => timeInfo.DayOfWeek) ?? Enumerable.Empty<LocationOrderingTimeInfoModel>();

            ClosingTimeBuffer = closingTimeBuffer;
            OnlineOrderingStatus = onlineOrderingStatus;
            FutureOrderingMinDaysAhead = futureOrderingMinDaysAhead;
            FutureOrderingMaxDaysAhead = futureOrderingMaxDaysAhead;
            OrderAheadBuffer = orderAheadBuffer;
        }
    }
}
