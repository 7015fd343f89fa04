/*
 * Maps tag models to dietary tags by copying Id and Name. The projection is lazy, so it runs on
 * each enumeration and reflects the source at that moment.
 */
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.Dietary;
using ApiService.DTO.Tags;

namespace BusinessLogic.Core.Extensions
{
    public static class TagModelExtensions
    {
        public static IEnumerable<DietaryTag> ToDietaryTags(this IEnumerable<TagModel> tags)
            => tags.Select(tagModel => new DietaryTag
                                       {
                                           Id   = tagModel.Id,
                                           Name = tagModel.Name
                                       });
    }
}
