/*
 * Tests NorratecServiceProvider over the FoundationContainer the base class registers. It covers
 * plain, try, async and list resolution, the statics Fundamentals.Init fills, unregistered types,
 * a second registration and Release. A failed resolve throws InvalidOperationException and is
 * logged, while the try form quietly returns null.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using NORRATEC.DependencyInjection;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Extensions.Interfaces;
using NORRATEC.Logging;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Logging.Subjects;
using Xunit;

namespace NORRATEC.Tests.Foundation
{
    [Collection(ProcessWideStateCollection.Name)]
    public class ServiceLocationTests : FoundationTestBase
    {
        private static NorratecServiceProvider Provider => NorratecServiceProvider.Instance;

        [Fact]
        public async Task ServiceProvider_ResolvesTryResolvesResolvesAsyncAndListsFromTheContainer()
        {
            Assert.IsType<Logger>(Provider.ResolveService<ILogger>());
            Assert.IsType<NavigationFlowSubject>(Provider.TryResolveService<INavigationFlowSubject>());
            // No async container for the type: falls back to the synchronous one.
            Assert.IsType<ConnectivityInfoProvider>(await Provider.ResolveServiceAsync<IConnectivityInfoProvider>());
            // Listing works because the container implements IContainer<IDeviceHelper[]>; the
            // ILogger test below shows it throws without such a registration.
            Assert.IsType<DeviceHelper>(Assert.Single(Provider.ResolveServices<IDeviceHelper>()));
            // A single-instance registration hands out the same object each time.
            Assert.Same(Provider.ResolveService<INavigationFlowSubject>(), Provider.ResolveService<INavigationFlowSubject>());
        }

        [Fact]
        public void FundamentalsInit_FillsItsStaticsFromTheContainer()
        {
            Assert.Same(Provider, Fundamentals.ServiceProvider);
            Assert.IsType<Logger>(Fundamentals.Logger);
            Assert.NotNull(Fundamentals.AsyncHelper);
            Assert.IsType<DeviceHelper>(Fundamentals.InternetConnectionHelper);
            // True because the base class set network access to Internet before Init.
            Assert.True(Fundamentals.InternetConnectionHelper.HasInternet);
        }

        [Fact]
        public void ResolveService_OfUnregisteredType_ThrowsAndIsLogged()
        {
            var error = Assert.Throws<InvalidOperationException>(() => Provider.ResolveService<IDisposable>());

            Assert.Contains(typeof(IDisposable).FullName, error.Message);
            Assert.Contains(error, LoggedErrors);
            Assert.NotNull(TrackedErrorOf(error));
        }

        [Fact]
        public void ResolveServices_WithoutArrayRegistration_Throws()
        {
            // ToList forces enumeration, so an exception thrown lazily also surfaces here.
            Assert.Throws<InvalidOperationException>(() => Provider.ResolveServices<ILogger>().ToList());
        }

        [Fact]
        public void TryResolveService_OfUnregisteredType_ReturnsDefault()
        {
            Assert.Null(Provider.TryResolveService<IDisposable>());
            Assert.Empty(LoggedErrors);
        }

        [Fact]
        public void RegisterServices_Twice_ThrowsAndIsLogged()
        {
            // Fundamentals.Init already registered a container in the base constructor, so a
            // second registration is refused.
            var error = Assert.Throws<InvalidOperationException>(() => Provider.RegisterServices<FoundationContainer>());

            Assert.Contains(error, LoggedErrors);
            // The first container stays in use.
            Assert.IsType<Logger>(Provider.ResolveService<ILogger>());
        }

        [Fact]
        public void Release_DropsTheContainer_AndAllowsRegisteringAgain()
        {
            var subject = Provider.ResolveService<INavigationFlowSubject>();

            Provider.Release();

            // After Release both resolve forms act as for an unregistered type until a container
            // is registered again.
            Assert.Throws<InvalidOperationException>(() => Provider.ResolveService<ILogger>());
            Assert.Null(Provider.TryResolveService<ILogger>());
            Provider.RegisterServices<FoundationContainer>();
            // A different subject shows that the single instance belonged to the released
            // container.
            Assert.NotSame(subject, Provider.ResolveService<INavigationFlowSubject>());
        }
    }
}
