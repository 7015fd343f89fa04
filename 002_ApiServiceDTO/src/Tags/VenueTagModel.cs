/*
 * Value-type link between a tag and a venue number, with the tag's name.
 */
namespace ApiService.DTO.Tags
{
    public struct VenueTagModel
    {
        public long Id { get; set; }
        public long TagId { get; set; }
        public int VenueNo { get; set; }
        public string TagName { get; set; }
    }
}
