using System;
using System.Collections.Generic;
using ApiService.DTO.Location;
using Plugin.Geolocator.Abstractions;

namespace BusinessLogic.Interfaces
{
    /// <summary>
    /// A venue with its weekly ordering hours, used for opening status and ordering checks.
    /// </summary>
    public interface ILocationModel : NORRATEC.Interfaces.ILocationModel
    {
        IEnumerable<LocationOrderingTimeInfoModel> OrderingTimeInfo { get; }

        /// <summary>
        /// Time before closing from which the venue counts as closing soon.
        /// </summary>
        TimeSpan ClosingTimeBuffer { get; }

        string Address { get; }

        Position Position { get; }
    }
}
