/*
 * Generic location reads over cacheable local models. The first returns all online-ordering
 * locations, with the image optional. The second returns a location's opening hours, with the date
 * defaulting to null and the duration to a day. Both take forceUpdate, which is false by default.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.DTO.Enums;
using LocalStorageService.DTO.Location;

namespace BusinessLogic.Interfaces
{
    public interface ILocationsBusinessLogicService
    {
        Task<ServiceResult<IEnumerable<T>>> GetAllLocationsAsync<T>(CancellationToken cancellationToken, bool includeImage = false, bool forceUpdate = false)
            where T : CacheableLocalOnlineOrderingLocationModel;

        Task<ServiceResult<IEnumerable<T>>> GetLocationOpeningHoursAsync<T>(int locationNo, CancellationToken cancellationToken, DateTime? date = null, DurationEnum duration = DurationEnum.Day, bool forceUpdate = false)
            where T : CacheableLocalOpeningHoursModel;
    }
}
