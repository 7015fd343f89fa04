/*
 * Brand image kinds numbered from 1, so zero matches no named value.
 */
namespace ApiService.DTO.Enums
{
  public enum BrandImageType
  {
    Main = 1,
    Badge,
    Details,
  }
}
