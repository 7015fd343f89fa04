// Stand-in for Microsoft.AppCenter.AppCenter (the App Center SDK entry point). App Center is an
// outside service; this stand-in sends nothing and only records the secret and services it was
// started with.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        private static readonly object SyncRoot = new object();
        private static readonly List<Type> StartedServices = new List<Type>();

        public static bool Configured { get; private set; }

        public static string AppSecret { get; private set; }

        public static IReadOnlyList<Type> Services
        {
            get { lock (SyncRoot) return StartedServices.ToArray(); }
        }

        public static void Start(string appSecret, params Type[] services)
        {
            lock (SyncRoot)
            {
                AppSecret = appSecret;
                Configured = true;
                foreach (var service in services ?? Array.Empty<Type>())
                {
                    if (!StartedServices.Contains(service))
                        StartedServices.Add(service);
                }
            }
        }
    }
}
