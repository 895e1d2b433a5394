/*
 * Lets the user pick a retail chain, enter a store number, check that pair with the view model,
 * and then look up book settings for a scanned item. Typing in the search bar filters the view
 * model's chains into a list. Tapping a list entry sets the chain picker, and the picker's handler
 * copies that choice into viewModel.SelectedChain, which later steps read. The scanner button
 * validates input locally, then remotely, and on success opens SplitViewPage. When a ScannerPage
 * pushed from here disappears, its result drives a book-setting lookup; an empty result opens a
 * new ScannerPage with the same handler, so scanning repeats until results arrive or the user
 * cancels.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using FieldLinkMobile.Models;
using FieldLinkMobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FieldLinkMobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchPage : ContentPage
    {
        readonly SearchPageViewModel viewModel;

        public SearchPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            IsBusy = true;
            BindingContext = viewModel = new SearchPageViewModel();
        }
 
        protected override void OnAppearing()
        {
            base.OnAppearing();

            btnShowScanner.IsEnabled = true;
            // An empty chain list leaves the view model busy; getBookSetting's finally block is
            // the step here that clears it.
            if (viewModel.Chains.Count == 0) 
            {
                viewModel.IsBusy = true;
            }
        }

        void sbSearch_Focused(object sender, FocusEventArgs e)
        {
            performAnimations();
        }

        void sbSearch_Unfocused(object sender, FocusEventArgs e)
        {
        }

        /// <summary>
        /// The animations are started without awaiting, so they run in parallel. The forward path
        /// lifts the search bar 125 units and the logo 50, fading the logo and halving its scale;
        /// returnToOriginal moves both back to their resting positions.
        /// </summary>
        private void performAnimations(bool returnToOriginal = false)
        {
            if (returnToOriginal)
            {
                _ = slSearch.TranslateTo(0, 0, 250, Easing.SinOut);
                _ = slLogo.FadeTo(100, 500, Easing.SinOut);
                _ = slLogo.TranslateTo(0, 0, 250, Easing.SinOut);
                _ = slLogo.ScaleTo(1, 500);
            }
            else
            {
                _ = slSearch.TranslateTo(0, -125, 250, Easing.SinOut);
                _ = slLogo.TranslateTo(0, -50, 250, Easing.SinOut);
                _ = slLogo.FadeTo(0, 250, Easing.SinOut);
                _ = slLogo.ScaleTo(.5, 250);
            }
        }

        void sbSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The list is hidden first, so it stays hidden for input under two characters or when
            // nothing matches.
            lvFilteredChains.IsVisible = false;

            var filter = sbSearch.Text;
            if ((filter != null) && (filter.Length >= 2))
            {
                lvFilteredChains.BeginRefresh();
                // The match ignores case: the filter "Ma" matches both "Maple" and "SUMAC". The
                // query is lazy and is enumerated again by Count() and by the list view.
                var filteredChains = viewModel.Chains.Where((Chain x) => x.Name.ToLower().Contains(filter.ToLower()));
                lvFilteredChains.ItemsSource = filteredChains;

                if (filteredChains.Count() > 0)
                {
                    // The scanner button is only revealed here when a store number has already
                    // been typed.
                    if (!string.IsNullOrEmpty(enStoreNumber.Text))
                    {
                        btnShowScanner.IsVisible = true;
                    }
                    lvFilteredChains.IsVisible = true;
                }

                lvFilteredChains.EndRefresh();
            }
            else
            {
                lvFilteredChains.IsVisible = false;
                // Restores the full chain list as the source once the filter is too short.
                lvFilteredChains.ItemsSource = viewModel.Chains;
            }
        }

        void lvFilteredChains_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            Chain selectedChain = (Chain)e.SelectedItem;

            // SelectedItem is null when the selection is cleared, so nothing is changed in that
            // case.
            if (selectedChain != null)
            {
                pickChains.SelectedItem = selectedChain;
                lvFilteredChains.IsVisible = false;
                // Clearing the search text raises sbSearch_TextChanged again, which hides the list
                // and restores the full source.
                sbSearch.Text = null;

                // With no store number yet, focus moves to that entry and the raised layout is
                // kept; otherwise the layout returns to its resting position.
                if (enStoreNumber.Text == null || enStoreNumber.Text.Length == 0)
                {
                    enStoreNumber.Focus();
                    return;
                }

                performAnimations(true);
            }
        }

        async void btnShowScanner_Clicked(object sender, EventArgs e)
        {
            // The button stays disabled while the awaits run, blocking repeated taps; each failure
            // branch below re-enables it and hides the loading dialog.
            btnShowScanner.IsEnabled = false;
            UserDialogs.Instance.ShowLoading("Opening camera", MaskType.Black);

            bool isValid = await ValidateRequiredInput();

            if (isValid)
            {
                //validate store number against chain
                var req = new ChainStoreValidateRequest();
                req.ChainCode = viewModel.SelectedChain.Code;
                // ValidateRequiredInput has already refused text that is not a whole number in the
                // Int32 range.
                req.StoreNumber = Convert.ToInt32(enStoreNumber.Text);

                bool isValidChainStore;
                try
                {
                    isValidChainStore = await this.viewModel.ValidateChainStore(req, CancellationToken.None);
                }
                catch (Exception)
                {
                    UserDialogs.Instance.HideLoading();
                    btnShowScanner.IsEnabled = true;
                    await DisplayAlert("Alert", "An error occurred while validating the chain/store combination.", "OK");
                    return;
                }

                if (isValidChainStore)
                { //valid chain/store combination
                    // The store number is passed on as the raw text, so "007" reaches this page as
                    // "007" even though validation used 7.
                    SplitViewPage splitViewPage = new SplitViewPage
                    {
                        StoreNumber = enStoreNumber.Text,
                        ChainCode = viewModel.SelectedChain.Code
                    };
                    await Navigation.PushAsync(splitViewPage);
                }
                else
                {//invalid chain/store combination
                    UserDialogs.Instance.HideLoading();
                    btnShowScanner.IsEnabled = true;
                    await DisplayAlert("Alert", "Invalid chain/store combination", "OK");
                }
            }
            else
            {
                btnShowScanner.IsEnabled = true;
                UserDialogs.Instance.HideLoading();
            }
        }

        /// <summary>
        /// Whitespace-only text, text such as "12a", a value outside the Int32 range, or no
        /// selected chain all fail; the alert is awaited before false is returned.
        /// </summary>
        async Task<bool> ValidateRequiredInput ()
        {
            bool isValid = true;
            
            if (viewModel.SelectedChain == null || string.IsNullOrWhiteSpace(enStoreNumber.Text) || !int.TryParse(enStoreNumber.Text, out _))
            {
                await DisplayAlert("Alert", "Please select a Chain and enter a store number", "Ok");
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Unsubscribing keeps this page instance from being handled twice. The scanner result is
        /// copied even when the user cancelled, but the lookup runs only for a completed scan.
        /// </summary>
        async void OnScannerPage_Disappearing(object sender, EventArgs e)
        {
            var scannerPage = (ScannerPage)sender;

            scannerPage.Disappearing -= OnScannerPage_Disappearing;
            btnShowScanner.IsEnabled = true;

            viewModel.ItemNumber = scannerPage.ScannerResult;

            if (scannerPage.WasUserCancelled)
            {
                return;
            }


            await getBookSetting();
        }

        /// <summary>
        /// The request combines the selected chain code, the scanned item number and the store
        /// number text as typed.
        /// </summary>
        async Task getBookSetting()
        {
            UserDialogs.Instance.ShowLoading("Retrieving book information", MaskType.Black);

            try
            {
                var request = new StoreFixtureTitleRequest
                {
                    RetailerID = viewModel.SelectedChain.Code,
                    ItemNumber = viewModel.ItemNumber,
                    LocationID = enStoreNumber.Text
                };

                var bookSettings = await viewModel.GetBookSettings(request, CancellationToken.None);

                // A null or empty result shows an alert and opens a fresh scanner with this same
                // disappearing handler, so the next scan returns here for another lookup.
                if ((bookSettings == null) || !bookSettings.Any())
                {
                    // no result found
                    await DisplayAlert("Alert", "No match was found for " + request.RetailerID + " " + request.LocationID, "OK");

                    var scannerPage = new ScannerPage();
                    scannerPage.Disappearing += OnScannerPage_Disappearing;
                    scannerPage.ChainCode = request.RetailerID;
                    scannerPage.StoreNumber = request.LocationID;
                    await Navigation.PushAsync(scannerPage, true);
                    return;
                }

                ScanResultsPage scanResultsPage = new ScanResultsPage(bookSettings.ToList());
                await Navigation.PushAsync(scanResultsPage);
            }
            catch (Exception ex)
            {
                await DisplayAlert("Alert", "An error occurred while retrieving book information.", "OK");
                // Errors are logged with this method's full name as context after the alert is
                // dismissed.
                viewModel.LogError(ex, "FieldLinkMobile.Views.SearchPage.getBookSetting");
            }
            finally
            {
                // Runs on every path, including the early return after opening a new scanner.
                UserDialogs.Instance.HideLoading();
                viewModel.IsBusy = false;
            }
        }

        void enStoreNumber_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        void enStoreNumber_Unfocused(object sender, FocusEventArgs e)
        {

        }

        void enStoreNumber_Focused(object sender, FocusEventArgs e)
        {
        }

  
        void pickChains_SelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = (Picker)sender;

            // When nothing is selected SelectedItem is null, so SelectedChain becomes null and
            // ValidateRequiredInput rejects the input.
            viewModel.SelectedChain = (Chain)picker.SelectedItem;
        }
    }
}
