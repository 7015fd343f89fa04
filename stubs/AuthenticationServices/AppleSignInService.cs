// Stand-in for the iOS platform's Sign in with Apple (AuthenticationServices, handed to the app as
// ISignWithAppleIosService), for hosts whose platform hands none in. This machine has no Apple ID:
// a sign-in is cancelled unless a test has set TestAccount. As on the device, Apple gives the
// email and name only at a user's first sign-in; later sign-ins carry the user id and token alone.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NORRATEC.Mvvm.Enums;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Models;

namespace AuthenticationServices
{
    public class AppleSignInService : ISignWithAppleIosService
    {
        private readonly object _syncRoot = new object();
        private readonly HashSet<string> _signedInUserIds = new HashSet<string>();

        /// <summary>
        /// The Apple ID the next sign-ins use; null (no Apple ID) unless a test sets it.
        /// </summary>
        public AppleAccount TestAccount { get; set; }

        public bool IsAvailable => true;

        public Task<AppleAccount> SignWithAppleAsync()
        {
            var account = TestAccount;
            if (account == null)
            {
                return Task.FromException<AppleAccount>(new OperationCanceledException("Sign in with Apple was cancelled."));
            }

            lock (_syncRoot)
            {
                var firstSignIn = _signedInUserIds.Add(account.UserId);
                return Task.FromResult(new AppleAccount
                {
                    UserId = account.UserId,
                    Token = account.Token,
                    Email = firstSignIn ? account.Email : null,
                    Name = firstSignIn ? account.Name : null,
                    FamilyName = firstSignIn ? account.FamilyName : null
                });
            }
        }

        /// <summary>
        /// Authorized for a user who signed in on this device with the current Apple ID, else NotFound.
        /// </summary>
        public Task<SignWithAppleCredentialState> GetCredentialStateAsync(string userId)
        {
            lock (_syncRoot)
            {
                var authorized = userId != null && userId == TestAccount?.UserId && _signedInUserIds.Contains(userId);
                return Task.FromResult(authorized ? SignWithAppleCredentialState.Authorized : SignWithAppleCredentialState.NotFound);
            }
        }
    }
}
