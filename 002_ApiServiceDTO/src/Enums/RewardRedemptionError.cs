/*
 * Reasons a reward redemption can fail, with None at 0 meaning no error and Unexpected at -1,
 * below the numbered reasons.
 */
namespace ApiService.DTO.Enums
{
    public enum RewardRedemptionError
    {
        None                                        = 0,
        Unexpected                                  = -1,

        /// <summary>
        /// The named failure reasons run from 1 to 12 with explicit values, so reordering these
        /// lines changes no number.
        /// </summary>
        InvalidRewardId                             = 1,
        RedeemedForCurrentOrder                     = 2,
        BelongsToOtherMember                        = 3,
        Expired                                     = 4,
        RedeemedWithOtherOrder                      = 5,
        HasPendingRedemptionWithOtherOrder          = 6,
        RewardNotFound                              = 7,
        InvalidRewardTypeForSale                    = 8,
        InvalidRewardTypeForItem                    = 9,
        InvalidRewardTypeForMenuFlow                = 10,
        RewardCannotBeRedeemedWithGivenMenuFlow     = 11,
        RewardDoesNotApplyToSelectedProduct         = 12,
    }
}
