using System;
using NORRATEC.DependencyInjection.Abstractions;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Extensions.Interfaces;
using NORRATEC.Logging.Abstractions;

namespace NORRATEC.Extensions
{
    /// <summary>
    /// Process-wide services for code that is not built by the container. Init registers the container
    /// and resolves this class once; that resolution fills the static properties.
    /// </summary>
    public class Fundamentals
    {
        public static INorratecServiceProvider ServiceProvider { get; private set; }

        public static ILogger Logger { get; private set; }

        public static AsyncHelper AsyncHelper { get; private set; }

        public static IDeviceHelper InternetConnectionHelper { get; private set; }

        public Fundamentals(ILogger logger, AsyncHelper asyncHelper, IDeviceHelper deviceHelper)
        {
            Logger = logger;
            AsyncHelper = asyncHelper;
            InternetConnectionHelper = deviceHelper;
        }

        public static void Init<TContainer>(INorratecServiceProvider serviceProvider)
            where TContainer : class, IDisposable, new()
        {
            ServiceProvider = serviceProvider;
            serviceProvider.RegisterServices<TContainer>();
            serviceProvider.ResolveService<Fundamentals>();
        }
    }
}
