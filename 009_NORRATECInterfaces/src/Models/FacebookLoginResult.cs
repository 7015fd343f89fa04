/*
 * Immutable value that holds the status a Facebook sign-in attempt reports through
 * Plugin.FacebookClient.
 */
using Plugin.FacebookClient;

namespace NORRATEC.Interfaces.Models
{
    public readonly struct FacebookLoginResult
    {
        public FacebookActionStatus Status { get; }
        
        public FacebookLoginResult(FacebookActionStatus status) => 
            Status = status;
    }
}
