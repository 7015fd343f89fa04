/*
 * Stores a member's free-product entitlement from MemberFreeProductModel as a CacheableItem, with
 * a LiteDB constructor and a constructor that copies the source values.
 */
using ApiService.DTO.Member;
using ApiService.DTO.OnlineMenu;
using CacheService.Abstraction;
using System;

namespace LocalStorageService.DTO.Member
{
    public partial class CacheableLocalMemberFreeProductModel : CacheableItem
    {
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalMemberFreeProductModel()
        {

        }

        /// <summary>
        /// MemberId and ProductId are copied together, so each cached row ties one member to one
        /// product along with its expiry date.
        /// </summary>
        public CacheableLocalMemberFreeProductModel(MemberFreeProductModel model)
        {
            FreeProductId = model.FreeProductId;
            IsBirthDayProduct = model.IsBirthDayProduct;
            MemberId = model.MemberId;
            ProductId = model.ProductId;
            POSDisplay = model.POSDisplay;
            ExpiryDate = model.ExpiryDate;
            ProductDescription = model.ProductDescription;
            ProductTags = model.ProductTags;
        }
    }
}
