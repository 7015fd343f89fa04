/*
 * Whether clerk deposit actuals are filled manually, filled automatically, or filled and then
 * committed.
 */
namespace ApiService.DTO.Enums
{
    public enum ClerkDepositsActualsFillSetupEnum
    {
        ManuallFillClerkDepositsActuals,

        AutoFillClerkDepositsActuals,

        AutoFillAndCommit,
    }
}
