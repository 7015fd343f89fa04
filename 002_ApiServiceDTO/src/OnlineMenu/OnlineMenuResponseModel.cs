/*
 * An online menu with id, name and its list of pages.
 */
using System.Collections.Generic;

namespace ApiService.DTO.OnlineMenu
{
    public class OnlineMenuResponseModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public IEnumerable<OnlineMenuPageResponseModel> Pages { get; set; }
    }
}
