/*
 * Byte-backed barcode kinds; BarcodeQR is an alias of CodeQR, and both are zero.
 */
namespace ApiService.DTO.Enums
{
    public enum BarcodeImageSymbology : byte
    {
        CodeQR,
        Code11WithChecksum,
        Code11WithoutChecksum,
        Code39WithChecksum,
        Code39WithoutChecksum,
        BarcodeQR = CodeQR
    }
}
