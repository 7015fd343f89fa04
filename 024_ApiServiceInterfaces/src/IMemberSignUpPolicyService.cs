using System;
using System.Threading;
using System.Threading.Tasks;
using ApiService.DTO.Auth;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Requests of <c>MemberSignUpPolicyService</c>: each Get...RequestInfo builds a request, each ...Async runs one.
    /// </summary>
    public interface IMemberSignUpPolicyService
    {
        IObservable<MemberPasswordPolicyModel> ObservePasswordPolicy(CancellationToken cancellationToken);

        Task<MemberPasswordPolicyModel> GetPasswordPolicyAsync(CancellationToken cancellationToken);
    }
}
