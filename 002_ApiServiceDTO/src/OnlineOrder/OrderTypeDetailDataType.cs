/*
 * Data types for an order type detail, each with a matching Description text.
 */
namespace ApiService.DTO.OnlineOrder
{
    public enum OrderTypeDetailDataType
    {
        [System.ComponentModel.Description("Text")]
        Text,
        [System.ComponentModel.Description("Number")]
        Number
    }
}
