/*
 * A dietary tag as a long id and a name.
 */
namespace ApiService.DTO.Dietary
{
    public class DietaryTag
    {
        public long Id { get; set; }

        public string Name { get; set; }
    }
}
