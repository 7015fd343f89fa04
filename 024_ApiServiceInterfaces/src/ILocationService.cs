/*
 * Reads location data: opening hours for one location, online-ordering locations, and id-to-name
 * lookups of locations and venues. Each builder has a cancellable Async twin with the same payload
 * type.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.DTO;
using ApiService.Core.Models;
using ApiService.DTO.Args;
using ApiService.DTO.Enums;
using ApiService.DTO.Location;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Requests of <c>LocationService</c>: each Get...RequestInfo builds a request, each ...Async runs one.
    /// </summary>
    public interface ILocationService
    {
        /// <summary>
        /// duration is non-nullable and defaults to DurationEnum.Default, whereas
        /// GetLocationsRequestInfo takes a nullable duration defaulting to null; the date is
        /// optional in both.
        /// </summary>
        GetRequestInfo<PaginatedList<OpeningHoursModel>> GetLocationOpeningHoursRequestInfo(int locationNo, DateTime? date = null, DurationEnum duration = DurationEnum.Default);

        GetRequestInfo<IEnumerable<OnlineOrderingLocationModel>> GetLocationsRequestInfo(DateTime? dateToCheck = null, DurationEnum? duration = null);

        /// <summary>
        /// Lookups map long ids to names, though single locations are addressed elsewhere by an int
        /// locationNo. Both filters default to null.
        /// </summary>
        GetRequestInfo<IDictionary<long, string>> GetLocationLookupRequestInfo(OnlineOrderingStatus? onlineOrderingStatus = null, TagFilterArgs tagFilterArgs = null);

        GetRequestInfo<IDictionary<long, string>> GetVenueLookupRequestInfo();

        Task<ServiceResult<PaginatedList<OpeningHoursModel>>> GetLocationOpeningHoursAsync(int locationNo, CancellationToken cancellationToken, DateTime? date = null, DurationEnum duration = DurationEnum.Default);

        Task<ServiceResult<IEnumerable<OnlineOrderingLocationModel>>> GetLocationsAsync(CancellationToken cancellationToken, DateTime? dateToCheck = null, DurationEnum? duration = null);

        Task<ServiceResult<IDictionary<long, string>>> GetLocationLookupAsync(CancellationToken cancellationToken, OnlineOrderingStatus? onlineOrderingStatus = null, TagFilterArgs tagFilterArgs = null);

        Task<ServiceResult<IDictionary<long, string>>> GetVenueLookupAsync(CancellationToken cancellationToken);
    }
}
