/*
 * Base for assignments that fetch a loyalty member's active rewards, offering them either as an
 * observable stream or as a single awaited collection. Both entry points build a fresh request
 * descriptor from the loyalty member service and hand it to the base class's run methods, passing
 * forceRefresh through unchanged. The base is given an empty read-only reward list at
 * construction.
 */
using ApiService.Common.Interfaces;
using ApiService.Core.Assignments;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.Rewards;
using ApiService.Interfaces;
using BusinessLogic.Core.Models.Rewards;
using NORRATEC.Extensions.Subjects;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.Extensions;
using System.Linq;
using System;
using NORRATEC.Extensions.Collections;

namespace BusinessLogic.Services.Assignments
{
    public abstract class RewardsAssignmentsBase<TSubject> : ArgumentlessTransparentServiceAssignment<TSubject, IReadOnlyCollection<NorratecRewardBase>, GetMemberRewardsResponseModel>
        where TSubject : NorratecSubject<IReadOnlyCollection<NorratecRewardBase>>
    {
        private readonly ILoyaltyMemberService _loyaltyMemberService;

        /// <summary>
        /// The subject, request handler and semaphore provider go straight to the base; only the
        /// loyalty member service is kept here, for building requests.
        /// </summary>
        protected RewardsAssignmentsBase(TSubject subject, IRequestHandler requestHandler,
            IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider, ILoyaltyMemberService loyaltyMemberService)
            : base(subject, Enumerable.Empty<NorratecRewardBase>().ToReadOnlyList(), requestHandler, serviceAssignmentSemaphoreProvider)
        {
            _loyaltyMemberService = loyaltyMemberService;
        }

        public IObservable<IReadOnlyCollection<NorratecRewardBase>> ObserveRewards(CancellationToken cancellationToken, bool forceRefresh = false)
            => RunWithObservable(GetMemberRewardsRequestInfo(), cancellationToken, forceRefresh, null);

        public async Task<IReadOnlyCollection<NorratecRewardBase>> GetRewardsAsync(CancellationToken cancellationToken, bool forceRefresh = false)
         => await RunAsync(GetMemberRewardsRequestInfo(), cancellationToken, forceRefresh, null);

        /// <summary>
        /// Built on every call, so each request carries the moment it was made, taken from local
        /// DateTime.Now and formatted by ToApiDateTime.
        /// </summary>
        private GetRequestInfo<GetMemberRewardsResponseModel> GetMemberRewardsRequestInfo()
            => _loyaltyMemberService.GetMemberActiveRewardsRequestInfo(DateTime.Now.ToApiDateTime());
    }
}
