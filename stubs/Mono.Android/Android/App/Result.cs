// Stand-in for Mono.Android (Android.App.Result): the result code an activity returns.
namespace Android.App
{
    public enum Result
    {
        Ok = -1,
        Canceled = 0
    }
}
