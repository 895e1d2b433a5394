/*
 * Sign-in page. It checks that both fields are filled, asks the backend to verify them, and on
 * success replaces the main page with the flyout page, which leaves no login page to go back to.
 */
using System;
using System.Threading;
using FieldLinkMobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FieldLinkMobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        public LoginPage()
        {
            InitializeComponent();
        }

        async void btnSignIn_Clicked(object sender, EventArgs e)
        {
            // The user name needs a non-space character, but a password made only of spaces passes
            // this check.
            if (string.IsNullOrWhiteSpace(enUserName.Text) || string.IsNullOrEmpty(enPassword.Text))
            {
                await DisplayAlert("Alert", "Please enter a user name and password", "OK");
                return;
            }

            // A network or HTTP error throws out of this call and is not caught in the handler;
            // only a false reply shows the invalid-credentials alert.
            if (await DependencyService.Get<AccountDataStore>().SignInAsync(enUserName.Text, enPassword.Text, CancellationToken.None))
            {
                Application.Current.MainPage = new FlyoutPageMainPage();
            }
            else
            {
                await DisplayAlert("Alert", "Invalid user name or password", "OK");
            }
        }
    }
}
