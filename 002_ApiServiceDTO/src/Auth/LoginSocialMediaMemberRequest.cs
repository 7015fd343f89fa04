namespace ApiService.DTO.Auth
{
    /// <summary>
    /// AccessToken is the social network's token; AppId identifies the app registered with it.
    /// </summary>
    public class LoginSocialMediaMemberRequest
    {
        public string AccessToken { get; set; }

        public int AppId { get; set; }
    }
}
