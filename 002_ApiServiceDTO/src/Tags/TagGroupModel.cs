/*
 * Value-type tag group with an id, a name and its tags.
 */
namespace ApiService.DTO.Tags
{
    public struct TagGroupModel
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public System.Collections.Generic.IEnumerable<TagModel> Tags { get; set; }
    }
}
