// Stand-in for Xamarin.GooglePlayServices.Tasks (Android.Gms.Tasks.Task): the outcome of a Play
// services call: its result, or cancelled, or failed with an exception. Play services answer at
// once here, so a task is complete when returned.
namespace Android.Gms.Tasks
{
    public class Task : Java.Lang.Object
    {
        private Task(Java.Lang.Object result, bool isCanceled, System.Exception exception)
        {
            Result = result;
            IsCanceled = isCanceled;
            Exception = exception;
        }

        public bool IsCanceled { get; }

        public bool IsSuccessful => !IsCanceled && Exception == null;

        public Java.Lang.Object Result { get; }

        public System.Exception Exception { get; }

        internal static Task FromResult(Java.Lang.Object result) => new Task(result, false, null);

        internal static Task Canceled() => new Task(null, true, null);

        internal static Task FromException(System.Exception exception) => new Task(null, false, exception);
    }
}
