/*
 * Exposes a lazily resolved platform latest-version implementation; with PublicationOnly, racing
 * first reads may each resolve, but all callers share one kept result.
 */
using System;
using static NORRATEC.Extensions.Fundamentals;
using NORRATEC.Interfaces;

namespace NORRATEC.Services
{
    internal class LatestVersionService
    {
        private static readonly Lazy<IPlatformLatestVersion> _implementation = new Lazy<IPlatformLatestVersion>(() => ServiceProvider.ResolveService<IPlatformLatestVersion>(), System.Threading.LazyThreadSafetyMode.PublicationOnly);

        public static IPlatformLatestVersion Current => _implementation.Value;
    }
}
