/*
 * Base for platform map services: subclasses supply how maps open and which map apps are present,
 * while OpenMapsAsync wraps the platform call so any exception it throws is logged and swallowed
 * instead of reaching the caller.
 */
using System;
using System.Threading.Tasks;
using NORRATEC.Extensions;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models;
using NORRATEC.Logging.Abstractions;

namespace NORRATEC.Services.Abstractions
{
    public abstract class MapServiceBase : IMapService
    {
        private readonly ILogger _logger;

        protected MapServiceBase()
        {
            // The logger comes from the shared Fundamentals instance at construction, not from
            // injection.
            _logger = Fundamentals.Logger;
        }

        protected abstract Task PlatformOpenMapsAsync(OpenMapArgs openMapArgs);
        protected abstract string GetGoogleMapsLink(OpenMapArgs openMapArgs);
        protected abstract bool IsGoogleMapsAvailable();
        protected abstract bool IsAppleMapsAvailable();

        public async Task OpenMapsAsync(OpenMapArgs openMapArgs)
        {
            try
            {
                await PlatformOpenMapsAsync(openMapArgs);
            }
            catch (Exception e)
            {
                _logger.Log(e);
            }
        }
    }
}
