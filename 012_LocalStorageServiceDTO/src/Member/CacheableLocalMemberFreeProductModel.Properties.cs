/*
 * Holds the cached fields of a member's free product as plain settable properties, with no logic
 * and no defaults.
 */
using System;
using System.Collections.Generic;
using ApiService.DTO.Tags;

namespace LocalStorageService.DTO.Member
{
    /// <summary>
    /// The MemberFreeProductModel fields kept in the cache.
    /// </summary>
    public partial class CacheableLocalMemberFreeProductModel
    {
        public long FreeProductId { get; set; }

        public bool IsBirthDayProduct { get; set; }

        public long MemberId { get; set; }

        public long ProductId { get; set; }

        public string POSDisplay { get; set; }

        /// <summary>
        /// Null when no expiry date was stored, unlike the non-nullable ids.
        /// </summary>
        public DateTime? ExpiryDate { get; set; }

        public string ProductDescription { get; set; }

        /// <summary>
        /// No initializer, so ProductTags stays null until assigned.
        /// </summary>
        public IEnumerable<TagModel> ProductTags { get; set; }
    }
}
