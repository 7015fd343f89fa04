/*
 * A loyalty app promotion: AppId ties it to an app, LastChangeDate records its last change, Status
 * gives its content state, and PromotionUrl, Tags and PromotionItems carry its link, tags and item
 * list.
 */
using System;
using System.Collections.Generic;
using ApiService.DTO.Enums;
using ApiService.DTO.Tags;

namespace ApiService.DTO.LoyaltyApp
{
    public class LoyaltyAppPromotionModel
    {
        public int AppId { get; set; }

        public int Id { get; set; }

        public DateTime LastChangeDate { get; set; }

        public LoyaltyAppContentStatusType Status { get; set; }

        public string Text { get; set; }

        public string Title { get; set; }

        public string PromotionUrl { get; set; }

        public IEnumerable<TagModel> Tags { get; set; }

        public IEnumerable<LoyaltyAppPromotionItemModel> PromotionItems { get; set; }
    }
}
