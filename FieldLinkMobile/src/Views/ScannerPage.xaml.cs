/*
 * Shows a scanner page with no navigation bar or back button, and closes any loading dialog once
 * the page appears. Both the hardware back button and the cancel button set WasUserCancelled, so
 * code that reads the page after it closes can tell a cancel from a scan.
 */
using Acr.UserDialogs;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FieldLinkMobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScannerPage : ContentPage
    {
        public string ScannerResult;

        public string ChainCode { get; set; }

        public string StoreNumber { get; set; }
        public bool WasUserCancelled = false;

        public ScannerPage()
        {
            // With the back button and bar hidden, the user can leave only by the hardware back
            // button or the cancel button.
            NavigationPage.SetHasBackButton(this, false);
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            UserDialogs.Instance.HideLoading();
            base.OnAppearing();
        }

        protected override bool OnBackButtonPressed()
        {
            WasUserCancelled = true;
            return base.OnBackButtonPressed();
        }

        async void btnCancelScan_Clicked(System.Object sender, System.EventArgs e)
        {
            // Set before the pop, so the flag is already true when the page is removed.
            WasUserCancelled = true;
            await Navigation.PopAsync(true);
        }
    }
}
