// Stand-in for Mono.Android (Android.OS.IParcelable): a value that can be put in a Bundle.
namespace Android.OS
{
    public interface IParcelable
    {
    }
}
