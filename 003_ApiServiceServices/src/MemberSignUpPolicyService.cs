/*
 * Exposes the password rules of the member sign-up policy, taken from a
 * MemberSignUpPolicyAssignment that the constructor receives and keeps for every call. It offers
 * both a stream of password policies and a single asynchronous read.
 */
using ApiService.DTO.Auth;
using ApiService.Interfaces;
using ApiService.Services.Assignments;
using System;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ApiService.Services
{
    public class MemberSignUpPolicyService : IMemberSignUpPolicyService
    {
        private readonly MemberSignUpPolicyAssignment _memberSignUpPolicyAssignment;

        public MemberSignUpPolicyService(MemberSignUpPolicyAssignment memberSignUpPolicyAssignment)
        {
            _memberSignUpPolicyAssignment = memberSignUpPolicyAssignment;
        }

        public IObservable<MemberPasswordPolicyModel> ObservePasswordPolicy(CancellationToken cancellationToken)
        {
            // Each policy the assignment emits is mapped to its PasswordPolicy, and a null policy
            // becomes a null item rather than an error.
            return _memberSignUpPolicyAssignment.ObserveMemberSignUpPolicy(cancellationToken)
                .Select(x => x?.PasswordPolicy);   
        }

        public async Task<MemberPasswordPolicyModel> GetPasswordPolicyAsync(CancellationToken cancellationToken)
        {
            var policy = await _memberSignUpPolicyAssignment.GetMemberSignUpPolicyAsync(cancellationToken);
            // PasswordPolicy is read without a null check, so this path expects the awaited policy
            // to be non-null.
            return policy.PasswordPolicy;
        }
    }
}
