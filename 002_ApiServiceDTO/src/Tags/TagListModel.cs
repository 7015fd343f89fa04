/*
 * Splits a tag list into tags without a group and tag groups.
 */
namespace ApiService.DTO.Tags
{
    public class TagListModel
    {
        public System.Collections.Generic.IEnumerable<TagModel> UngroupedTags { get; set; }
        public System.Collections.Generic.IEnumerable<TagGroupModel> TagGroups { get; set; }
    }
}
