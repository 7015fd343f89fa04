// Stand-in for Plugin.FacebookClient (FacebookActionStatus): the outcome of a Facebook SDK call.
namespace Plugin.FacebookClient
{
    public enum FacebookActionStatus
    {
        Canceled,
        Unauthorized,
        Completed,
        Error
    }
}
