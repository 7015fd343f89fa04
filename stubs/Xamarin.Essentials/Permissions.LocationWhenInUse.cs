// Stand-in for Xamarin.Essentials.Permissions.LocationWhenInUse: the device location while the app
// is in use.
namespace Xamarin.Essentials
{
    public static partial class Permissions
    {
        public class LocationWhenInUse : BasePermission
        {
        }
    }
}
