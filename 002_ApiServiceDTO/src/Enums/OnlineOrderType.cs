/*
 * Kind of online order, standard or suite order, with Standard at zero.
 */
namespace ApiService.DTO.Enums
{
    public enum OnlineOrderType
    {
        Standard,
        SuiteOrder
    }
}
