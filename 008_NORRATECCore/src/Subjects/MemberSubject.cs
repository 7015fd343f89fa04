/*
 * Caches the member profile through the SingleCachedSubject base, passing it the cache service and
 * ClearCacheReason.OutdatedCache. The two overrides convert between the API MemberModel and the
 * storable CacheableLocalMemberModel, one in each direction. Conversion to the cached form is
 * delegated to the CacheableLocalMemberModel constructor. Conversion back copies each property by
 * hand, so the two directions must be kept in step manually whenever either model changes.
 */
using ApiService.DTO.Member;
using CacheService.Abstraction;
using CacheService.Abstraction.Enums;
using CacheService.Rx.Subjects;
using LocalStorageService.DTO.Member;

namespace NORRATEC.Core.Subjects
{
    public class MemberSubject : SingleCachedSubject<MemberModel, CacheableLocalMemberModel>
    {
        public MemberSubject(ICacheService cacheService) : base(cacheService, ClearCacheReason.OutdatedCache)
        {
        }

        /// <summary>
        /// Property-by-property copy: a property present in both models but not listed here comes
        /// back with its default value after a cache round trip. A null cachedData throws
        /// NullReferenceException on the first property read.
        /// </summary>
        protected override MemberModel ConvertCachedDataToModel(CacheableLocalMemberModel cachedData) => new MemberModel
        {
            ABN = cachedData.ABN,
            AccountBalance = cachedData.AccountBalance,
            AccountLimit = cachedData.AccountLimit,
            BankAccountName = cachedData.BankAccountName,
            BankAccountNumber = cachedData.BankAccountNumber,
            BankName = cachedData.BankName,
            Birthday = cachedData.Birthday,
            City = cachedData.City,
            ClerkId = cachedData.ClerkId,
            CompanyName = cachedData.CompanyName,
            CreatedDate = cachedData.CreatedDate,
            EmailAddress = cachedData.EmailAddress,
            EventOrgCode = cachedData.EventOrgCode,
            EventSystemCardNumber = cachedData.EventSystemCardNumber,
            HasAccount = cachedData.HasAccount,
            HomePhone = cachedData.HomePhone,
            HomeVenueNo = cachedData.HomeVenueNo,
            IsActive = cachedData.IsActive,
            IsFinancial = cachedData.IsFinancial,
            IsOnlineRegistered = cachedData.IsOnlineRegistered,
            LastChangedDate = cachedData.LastChangedDate,
            MemberCardNumber = cachedData.MemberCardNumber,
            MemberGroup = cachedData.MemberGroup,
            MemberGroupId = cachedData.MemberGroupId,
            MemberId = cachedData.MemberId,
            MemberName = cachedData.MemberName,
            MemberPoints = cachedData.MemberPoints,
            RedeemablePointsTotal = cachedData.RedeemablePointsTotal,
            MemberSurname = cachedData.MemberSurname,
            MobilePhone = cachedData.MobilePhone,
            Nationality = cachedData.Nationality,
            Sex = cachedData.Sex,
            SexId = cachedData.SexId,
            ShowCompanyName = cachedData.ShowCompanyName,
            State = cachedData.State,
            StreetAddress = cachedData.StreetAddress,
            StreetAddress2 = cachedData.StreetAddress2,
            TierId = cachedData.TierId,
            FavoriteLocationId = cachedData.FavoriteLocationId,
            PostCode = cachedData.PostCode,
            IsSMSMarketingAllowed = cachedData.IsSMSMarketingAllowed,
            IsEmailValidated = cachedData.IsEmailValidated,
            IsMobileValidated = cachedData.IsMobileValidated,
            ReceivePromo = cachedData.ReceivePromo,
            AppleUserId = cachedData.AppleUserId,
            MobilePhoneCountryId = cachedData.MobilePhoneCountryId,
            PercentageDiscount = cachedData.PercentageDiscount,
            VerificationCode = cachedData.VerificationCode
        };

        /// <summary>
        /// The mapping into the cached form lives in the CacheableLocalMemberModel constructor, not
        /// here. A field it drops cannot be restored by ConvertCachedDataToModel.
        /// </summary>
        protected override CacheableLocalMemberModel ConvertModelToCachedData(MemberModel data) => new CacheableLocalMemberModel(data);
    }
}
