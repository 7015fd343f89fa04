using NORRATEC.Mvvm.Interfaces;
using Xamarin.Forms;

namespace NORRATEC.Start
{
    /// <summary>
    /// The page the app opens on: the navigation root the framework's navigation pushes onto, with
    /// the welcome content at the bottom of its stack.
    /// </summary>
    public sealed class StartPage : NavigationPage, INorratecPage<StartViewModel>
    {
        public StartPage(StartViewModel viewModel)
            : base(new ContentPage
            {
                Title = "Welcome",
                Content = new Label { Text = "Welcome", HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center },
            })
        {
            ViewModel = viewModel;
            BindingContext = viewModel;
            Title = "Welcome";
        }

        public StartViewModel ViewModel { get; }
    }
}
