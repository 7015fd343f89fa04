using NORRATEC.Mvvm.Interfaces;
using Xamarin.Forms;

namespace NORRATEC.Start
{
    /// <summary>
    /// The page the app opens on.
    /// </summary>
    public sealed class StartPage : ContentPage, INorratecPage<StartViewModel>
    {
        public StartPage(StartViewModel viewModel)
        {
            ViewModel = viewModel;
            BindingContext = viewModel;
            Title = "Welcome";
            Content = new Label { Text = "Welcome", HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
        }

        public StartViewModel ViewModel { get; }

        public Color BarTextColor => Color.Default;
    }
}
