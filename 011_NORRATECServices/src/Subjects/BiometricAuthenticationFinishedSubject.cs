/*
 * Subject that publishes fingerprint authentication results, constructed with null passed to its
 * base.
 */
using NORRATEC.Extensions.Subjects;
using Plugin.Fingerprint.Abstractions;

namespace NORRATEC.Services.Subjects
{
    public class BiometricAuthenticationFinishedSubject : NorratecSubject<FingerprintAuthenticationResult>
    {
        public BiometricAuthenticationFinishedSubject()
            : base(null)
        {
        }
    }
}
