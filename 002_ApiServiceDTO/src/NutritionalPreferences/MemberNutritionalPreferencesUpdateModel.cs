/*
 * Sets a member's nutritional preferences as a list of tag ids.
 */
using System.Collections.Generic;

namespace ApiService.DTO.NutritionalPreferences
{
    public class MemberNutritionalPreferencesUpdateModel
    {
        public IEnumerable<long> TagIds { get; set; }
    }
}
