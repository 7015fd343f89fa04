/*
 * Extends the online order model with the member's name, phone numbers and a barcode, so one
 * object carries both order and contact data.
 */
using ApiService.DTO.Member;

namespace ApiService.DTO.OnlineOrder
{
    public class OnlineOrderDetailedBusinessModel: OnlineOrderBusinessModel
    {
        public string MemberFirstName { get; set; }
        
        public string MemberLastName { get; set; }
        
        public string MemberMobilePhone { get; set; }
        
        public string MemberHomePhone { get; set; }

        public string Barcode { get; set; }
    }
}
