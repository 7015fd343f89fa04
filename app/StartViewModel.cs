/*
 * Adds nothing to ViewModelCommonBase; App pairs it with StartPage.
 */
using NORRATEC.Mvvm.BaseObjects;

namespace NORRATEC.Start
{
    public sealed class StartViewModel : ViewModelCommonBase
    {
    }
}
