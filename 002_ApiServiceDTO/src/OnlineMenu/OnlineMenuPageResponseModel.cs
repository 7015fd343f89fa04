/*
 * One online menu page with a display index and its products.
 */
using System.Collections.Generic;

namespace ApiService.DTO.OnlineMenu
{
    public class OnlineMenuPageResponseModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int DisplayIndex { get; set; }

        public IEnumerable<OnlineMenuProductResponseModel> Products { get; set; }
    }
}
