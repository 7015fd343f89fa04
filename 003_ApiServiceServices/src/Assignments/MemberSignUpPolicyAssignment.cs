/*
 * Retrieves the member sign-up policy from the loyalty app service and takes no arguments. Both
 * entry points build a new request info on each call. One passes it to RunWithObservable and
 * returns an observable. The other awaits RunAsync and returns the policy. The base receives null
 * as its second constructor argument.
 */
using ApiService.Common.Interfaces;
using ApiService.Core.Assignments;
using ApiService.Core.Interfaces;
using ApiService.DTO.Auth;
using ApiService.Interfaces;
using ApiService.Services.Subjects;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace ApiService.Services.Assignments
{
    public class MemberSignUpPolicyAssignment : ArgumentlessTransparentServiceAssignment<MemberSignUpPolicySubject,
        MemberSignUpPolicyModel>
    {
        private readonly ILoyaltyAppService _loyaltyAppService;

        public MemberSignUpPolicyAssignment(
            MemberSignUpPolicySubject subject,
            IRequestHandler requestHandler,
            IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider,
            ILoyaltyAppService loyaltyAppService)
            : base(subject, null, requestHandler, serviceAssignmentSemaphoreProvider)
        {
            _loyaltyAppService = loyaltyAppService;
        }

        /// <summary>
        /// Results come from the observable that RunWithObservable returns, not from a single
        /// returned value.
        /// </summary>
        public IObservable<MemberSignUpPolicyModel> ObserveMemberSignUpPolicy(CancellationToken cancellationToken)
        {
            return RunWithObservable(_loyaltyAppService.GetMemberSignUpPolicyRequestInfo(), cancellationToken);
        }

        public async Task<MemberSignUpPolicyModel> GetMemberSignUpPolicyAsync(CancellationToken cancellationToken)
        {
            return await RunAsync(_loyaltyAppService.GetMemberSignUpPolicyRequestInfo(), cancellationToken);
        }
    }
}
