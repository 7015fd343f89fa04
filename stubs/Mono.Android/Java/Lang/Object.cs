// Stand-in for Mono.Android (Java.Lang.Object): the managed peer of a Java object. Disposing it
// releases the peer; there is no Java side here, so that is all it does.
using System;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
