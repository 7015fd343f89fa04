/*
 * Holds the fields shared by every member reward kind: reward id, issue date and optional expiry
 * date, birthday flag, customer-facing text, redemption code and status, and images.
 */
using System;
using System.Collections.Generic;

namespace ApiService.DTO.Rewards
{
    public class MemberBaseRewardModel
    {
        public string RewardId { get; set; }
        public DateTime IssuedDate { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public bool IsBirthDayReward { get; set; }
        public string CustomerFriendlyName { get; set; }
        public string CustomerFriendlyDescription { get; set; }
        public string RedemptionCode { get; set; }
        public RewardRedemptionStatus RedemptionStatus { get; set; }
        public List<RewardImageData> Images { get; set; }
    }
}
