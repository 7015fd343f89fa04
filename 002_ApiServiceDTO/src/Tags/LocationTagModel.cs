/*
 * Value-type link between a tag and a location number, with the tag's name.
 */
namespace ApiService.DTO.Tags
{
    public struct LocationTagModel
    {
        public long Id { get; set; }
        public long TagId { get; set; }
        public int LocationNo { get; set; }
        public string TagName { get; set; }
    }
}
