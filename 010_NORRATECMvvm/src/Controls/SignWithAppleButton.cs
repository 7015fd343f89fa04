/*
 * A button that holds a type and a style value for a sign-in button.
 */
using NORRATEC.Mvvm.Enums;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Controls
{
    public sealed class SignWithAppleButton : Button
    {
        public SignWithAppleButtonType ButtonType { get; set; }
        public SignWithAppleButtonStyle ButtonStyle { get; set; }
    }
}
