/*
 * Builds and sends GET requests for location data: opening hours for one location, the online
 * ordering locations, and id-to-name lookups for locations and venues. BaseUrl is not overridden,
 * so each path is appended straight onto the inherited base URL. Each Get...RequestInfo method
 * builds a Flurl Url, and its async partner passes the descriptor and the caller's cancellation
 * token to _requestHandler.ExecuteAsync. Optional dates and durations are added to the query only
 * when supplied.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.DTO;
using ApiService.Core.Models;
using ApiService.Core.Services;
using ApiService.DTO.Args;
using ApiService.DTO.Enums;
using ApiService.DTO.Location;
using ApiService.Interfaces;
using Flurl;
using static ApiService.Core.Extensions.FlurlExtensions;
using static ApiService.Core.Extensions.DateTimeExtensions;

namespace ApiService.Services
{
  public class LocationService : ApiServiceBase, ILocationService
  {
    private const string Terminals = "terminals";
    private const string Duration = "duration";
    private const string Lookup = "lookup";

    public LocationService(Core.Interfaces.IRequestHandler requestHandler) : base(requestHandler)
    {
    }

    public GetRequestInfo<PaginatedList<OpeningHoursModel>> GetLocationOpeningHoursRequestInfo(int locationNo,
      DateTime? date = null, DurationEnum duration = DurationEnum.Default)
    {
      // duration is always added because it is not nullable, while date is added only when given.
      // For example, location 12 gives .../terminals/locations/12/openingHours?duration=... .
      var url = BaseUrl.AppendPathSegments(Terminals, "locations", locationNo, "openingHours")
        .SetQueryParam(Duration, duration);

      // Flurl's SetQueryParam changes the Url instance in place, so the returned value need not be
      // reassigned.
      if (date != null)
      {
        // The date is turned into text by the project's ToUrlParameter extension before it becomes
        // the query value.
        url.SetQueryParam("date", date.Value.ToUrlParameter(false), false);
      }

      return new GetRequestInfo<PaginatedList<OpeningHoursModel>>(url);
    }

    /// <summary>
    /// When both arguments are null, the request is a bare GET of
    /// .../terminals/onlineOrderingLocations with no query string.
    /// </summary>
    public GetRequestInfo<IEnumerable<OnlineOrderingLocationModel>> GetLocationsRequestInfo(DateTime? dateToCheck = null, DurationEnum? duration = null)
    {
      var url = BaseUrl.AppendPathSegments(Terminals, "onlineOrderingLocations");
      if (dateToCheck != null)
      {
        url.SetQueryParam(nameof(dateToCheck), dateToCheck.Value.ToUrlParameter(false), false);
      }

      if (duration != null)
      {
        // Unlike the opening-hours request, duration is nullable here and is only sent when the
        // caller supplies it.
        url.SetQueryParam(Duration, duration.Value);
      }

      return new GetRequestInfo<IEnumerable<OnlineOrderingLocationModel>>(url);
    }

    public GetRequestInfo<IDictionary<long, string>> GetLocationLookupRequestInfo(
      OnlineOrderingStatus? onlineOrderingStatus = null, TagFilterArgs tagFilterArgs = null)
    {
      // onlineOrderingStatus is passed to SetQueryParam even when null, without the explicit check
      // used for dates above. Tag filters are added by the project's SetTagFilterArgsQueryParam
      // extension.
      return new GetRequestInfo<IDictionary<long, string>>(BaseUrl.AppendPathSegments(Lookup, "location")
        .SetQueryParam(nameof(onlineOrderingStatus), onlineOrderingStatus).SetTagFilterArgsQueryParam(tagFilterArgs));
    }

    public GetRequestInfo<IDictionary<long, string>> GetVenueLookupRequestInfo()
    {
      // The venue lookup takes no filters, only the fixed lookup/venue path.
      return new GetRequestInfo<IDictionary<long, string>>(BaseUrl.AppendPathSegments(Lookup, "venue"));
    }

    public async Task<ServiceResult<PaginatedList<OpeningHoursModel>>> GetLocationOpeningHoursAsync(int locationNo,
      CancellationToken cancellationToken, DateTime? date = null, DurationEnum duration = DurationEnum.Default)
    {
      return await _requestHandler.ExecuteAsync<PaginatedList<OpeningHoursModel>>(
        GetLocationOpeningHoursRequestInfo(locationNo, date, duration), cancellationToken);
    }

    public async Task<ServiceResult<IEnumerable<OnlineOrderingLocationModel>>> GetLocationsAsync(
      CancellationToken cancellationToken, DateTime? dateToCheck = null, DurationEnum? duration = null)
    {
      return await _requestHandler.ExecuteAsync<IEnumerable<OnlineOrderingLocationModel>>(
        GetLocationsRequestInfo(dateToCheck, duration), cancellationToken);
    }

    public async Task<ServiceResult<IDictionary<long, string>>> GetLocationLookupAsync(
      CancellationToken cancellationToken, OnlineOrderingStatus? onlineOrderingStatus = null,
      TagFilterArgs tagFilterArgs = null)
    {
      return await _requestHandler.ExecuteAsync<IDictionary<long, string>>(
        GetLocationLookupRequestInfo(onlineOrderingStatus, tagFilterArgs), cancellationToken);
    }

    public async Task<ServiceResult<IDictionary<long, string>>> GetVenueLookupAsync(CancellationToken cancellationToken)
    {
      return await _requestHandler.ExecuteAsync<IDictionary<long, string>>(
        GetVenueLookupRequestInfo(), cancellationToken);
    }
  }
}
