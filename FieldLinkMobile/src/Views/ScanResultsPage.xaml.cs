/*
 * Shows the book settings found for a scan and lets the user scan again or return home. A scan
 * starts by pushing a ScannerPage seeded with the chain code and store number of the first current
 * book setting. When that page disappears, and the user did not cancel, its result drives a lookup
 * through the view model. A lookup that finds no match pushes a fresh scanner. A lookup that finds
 * matches replaces the page's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Acr.UserDialogs;

using FieldLinkMobile.Models;
using FieldLinkMobile.ViewModels;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;




namespace FieldLinkMobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScanResultsPage : ContentPage
    {
        readonly ScanResultsViewModel viewModel;

        /// <summary>
        /// The list is expected to hold at least one entry, because scanning reads its first
        /// element.
        /// </summary>
        public ScanResultsPage(List<BookSetting> bookSettings)
        {
            InitializeComponent();
            // The hardware back button is handled by OnBackButtonPressed instead.
            NavigationPage.SetHasBackButton(this, false);

            BindingContext = viewModel = new ScanResultsViewModel(bookSettings);
        }

        private async void tbiBackToScan_Clicked(object sender, EventArgs e)
        {
            ScannerPage scannerPage = new ScannerPage();
            scannerPage.Disappearing += OnScannerPage_Disappearing;
            scannerPage.ChainCode = viewModel.BookSettings[0].ChainCode;
            scannerPage.StoreNumber = viewModel.BookSettings[0].StoreNumber;
            await Navigation.PushAsync(scannerPage, true);
        }

        protected override bool OnBackButtonPressed()
        {           
            // Returning true marks the press as handled, so only this pop runs.
            base.Navigation.PopAsync();
            return true;
        }

        private async void OnScannerPage_Disappearing(object sender, EventArgs e)
        {
            ScannerPage page = (ScannerPage)sender;
            // Detaching the handler means this page's later Disappearing events start no further
            // lookups.
            page.Disappearing -= OnScannerPage_Disappearing;

            if (!page.WasUserCancelled)
            {
                await getBookSetting(chainCode: page.ChainCode, storeNumber: page.StoreNumber, scannerResult: page.ScannerResult);
            }
        }

        private async Task getBookSetting(string chainCode, string storeNumber, string scannerResult)
        {
            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Retrieving book information", MaskType.Gradient);
            try
            {
                StoreFixtureTitleRequest request = new StoreFixtureTitleRequest()
                {
                    RetailerID = chainCode,  ItemNumber = scannerResult,  LocationID = storeNumber
                };
                // A cancellation token is not used, so the lookup runs until it completes or
                // throws.
                IEnumerable<BookSetting> bookSettings = await viewModel.GetBookSettings(request, CancellationToken.None);

                if (bookSettings == null || bookSettings.Any() == false)
                {
                    await DisplayAlert("Alert", "No match was found for " + request.RetailerID + " " + request.LocationID, "OK");
                    ScannerPage scannerPage = new ScannerPage();
                    scannerPage.Disappearing += OnScannerPage_Disappearing;
                    // Reuses the first entry of the old list, since it was not replaced by the
                    // empty result.
                    scannerPage.ChainCode = viewModel.BookSettings[0].ChainCode;
                    scannerPage.StoreNumber = viewModel.BookSettings[0].StoreNumber;
                    await Navigation.PushAsync(scannerPage, true);
                }
                else
                {
                    viewModel.BookSettings = bookSettings.ToList();
                    // For example, three matches set DisplayMultipleAlert to true, and one match
                    // sets it to false.
                    viewModel.DisplayMultipleAlert = bookSettings.Count() > 1;
                }                
            }
            catch (Exception ex)
            {                
                await DisplayAlert("Alert", "An error occurred while retrieving book information.", "OK");
                viewModel.LogError(ex, "FieldLinkMobile.Views.ScanResultsPage.getBookSetting");
            }
            finally
            {
                // This runs on success, on no match and on error, so the loading overlay and busy
                // flag never stay set.
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                viewModel.IsBusy = false;
            }
        }

        private async void tbiBackToHome_Clicked(object sender, EventArgs e)
        {
            await base.Navigation.PopToRootAsync(true);
        }
    }
}
