// Stand-in for Microsoft.AppCenter.Analytics.Analytics: only named as a service type passed to
// AppCenter.Start.
namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
    }
}
