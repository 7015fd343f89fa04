// Stand-in for Xamarin.Firebase.Iid (Firebase.Iid.FirebaseInstanceId): the app instance's Firebase
// Cloud Messaging token. This machine has no Play services to issue one, so there is no token
// until the host or a test sets one (SetToken).
namespace Firebase.Iid
{
    public class FirebaseInstanceId : Java.Lang.Object
    {
        private static readonly object SyncRoot = new object();
        private static string _token;

        private FirebaseInstanceId()
        {
        }

        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        public string Token
        {
            get { lock (SyncRoot) return _token; }
        }

        /// <summary>
        /// Host side: the token FCM issued to this app instance (null: none).
        /// </summary>
        public static void SetToken(string token)
        {
            lock (SyncRoot)
            {
                _token = token;
            }
        }
    }
}
