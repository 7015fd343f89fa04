// Stand-in for Plugin.FacebookClient (FacebookResponse<T>): the status and data a call answers with.
namespace Plugin.FacebookClient
{
    public class FacebookResponse<T>
    {
        public FacebookResponse(FacebookActionStatus status, T data)
        {
            Status = status;
            Data = data;
        }

        public FacebookActionStatus Status { get; }

        public T Data { get; }
    }
}
