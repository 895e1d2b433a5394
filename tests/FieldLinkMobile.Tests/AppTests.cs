/*
 * End-to-end tests that drive the whole FieldLinkMobile app through AppHarness. Each test starts
 * the app, finds controls by name, sets text or selections and clicks buttons, then waits until
 * AppHarness.Output, the current navigation page or view-model state shows the expected result.
 * Together they cover sign-in, the flyout menu, choosing a chain on the search page, checking a
 * store against the backend, scanning on the split view, and the scan-again loop on the results
 * page. Backend failures are simulated by running a step inside AppHarness.WithoutBackend, and the
 * test then waits for buttons or capture to be enabled again. Scans are injected by Scan.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using AndroidHost;
using Evsanix.DataCapture.Barcode.UI.Unified;
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Core.Source.Unified;
using Evsanix.DataCapture.Core.UI.Unified;
using FieldLinkMobile.Controls;
using FieldLinkMobile.Models;
using FieldLinkMobile.ViewModels;
using FieldLinkMobile.Views;
using Xamarin.Forms;
using Xunit;
using NativeBarcode = Evsanix.DataCapture.Barcode.Data.Barcode;
using NativeCapture = Evsanix.DataCapture.Barcode.Capture.BarcodeCapture;
using NativeCaptureSession = Evsanix.DataCapture.Barcode.Capture.BarcodeCaptureSession;
using NativeMode = Evsanix.DataCapture.Core.Capture.DataCaptureMode;
using NativeRange = Evsanix.DataCapture.Core.Common.Buffer.EncodingRange;
using NativeSymbology = Evsanix.DataCapture.Barcode.Data.Symbology;

namespace FieldLinkMobile.Tests
{
    public class AppTests
    {
        /// <summary>
        /// The backend answers this code with two placements, "Fiction Wall" and "Front Table", as
        /// the results list assert in the scanning test shows.
        /// </summary>
        private const string TwoPlacements = "9780306406157";
        /// <summary>
        /// Used only in the step run without a backend, so the lookup result for this code is never
        /// checked.
        /// </summary>
        private const string OnePlacement = "9781861972712";

        [Fact]
        public async Task StartShowsTheMenuAndTheSearchPageWithTheChains()
        {
            // Start returns the host activity, and the last assert checks that it is not finishing
            // on the default host platform.
            var activity = AppHarness.Start();

            var main = Assert.IsType<FlyoutPageMainPage>(Application.Current.MainPage);
            var search = Assert.IsType<SearchPage>(AppHarness.Navigation.CurrentPage);
            var picker = search.Find<Picker>("pickChains");
            // The chains load asynchronously, so the picker is polled until all three names have
            // arrived before the list is compared.
            await AppHarness.WaitFor(() => picker.Items.Count == 3);
            Assert.Equal(new[] { "Booknook", "Pageturners", "Reading Corner" }, picker.Items);
            // Output records each page that appears as "[page] " plus the page name, next to the
            // "[alert] " lines that the other tests check.
            Assert.Contains("[page] SearchPage", AppHarness.Output);
            Assert.False(activity.IsFinishing);

            // A settings file that cannot be read leaves every setting empty: the menu opens.
            var settings = typeof(App).Assembly.GetType("FieldLinkMobile.AppSettingsManager").GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);
            // The loaded settings object is kept so that the finally block can put it back.
            var readable = settings.GetValue(null);
            // GetUninitializedObject builds the settings type without running any constructor, so
            // every field keeps its default value; this is how an unreadable settings file is
            // stood up here.
            settings.SetValue(null, RuntimeHelpers.GetUninitializedObject(settings.FieldType));
            try
            {
                Assert.IsType<FlyoutPageMainPage>(new App().MainPage);
            }
            finally
            {
                // The field is static, so without this restore every later test in the run would
                // see empty settings.
                settings.SetValue(null, readable);
            }
        }

        [Fact]
        public async Task PermissionErrorOnAndroidIsShownLoggedAndClosesTheApp()
        {
            // Setting RuntimePlatform to "Android" sends the app down its Android startup branch,
            // where the permission request fails in this host.
            HeadlessPlatform.RuntimePlatform = "Android";
            try
            {
                var activity = AppHarness.Start();

                await AppHarness.WaitFor(() => activity.IsFinishing);
                Assert.Contains("[alert] Permission Error: An error occured while requesting the required permissions.", AppHarness.Output);
                // The failure is also posted to the backend, and its JSON record names the method
                // that caught it.
                var logs = await AppHarness.Api.GetStringAsync("errorlogs");
                Assert.Contains("\"Method\":\"FieldLinkMobile.App.CheckPermission\"", logs);
            }
            finally
            {
                // The platform is static, so it is reset even when an assert fails.
                HeadlessPlatform.RuntimePlatform = "AndroidHost";
            }
        }

        [Fact]
        public async Task SignInRefusesEmptyAndWrongInputAndOpensTheMenu()
        {
            AppHarness.Start();
            var login = new LoginPage();
            // Start opens the menu directly, so a fresh LoginPage replaces MainPage to test
            // sign-in.
            Application.Current.MainPage = login;

            // A user name with no password gives the empty-input alert.
            login.Find<Entry>("enUserName").Text = "clerk";
            login.Find<Button>("btnSignIn").Click();
            await AppHarness.WaitFor(() => AppHarness.Output.Contains("[alert] Alert: Please enter a user name and password"));
            // Both fields are now filled, but the backend refuses the pair, and the login page
            // stays as MainPage.
            login.Find<Entry>("enPassword").Text = "wrong";
            login.Find<Button>("btnSignIn").Click();
            await AppHarness.WaitFor(() => AppHarness.Output.Contains("[alert] Alert: Invalid user name or password"));
            Assert.Same(login, Application.Current.MainPage);

            // With the accepted password, sign-in replaces MainPage with the flyout menu page.
            login.Find<Entry>("enPassword").Text = "shelf-finder";
            login.Find<Button>("btnSignIn").Click();
            await AppHarness.WaitFor(() => Application.Current.MainPage is FlyoutPageMainPage);
        }

        [Fact]
        public void MenuOpensAFreshSearchPage()
        {
            AppHarness.Start();
            var main = (FlyoutPageMainPage)Application.Current.MainPage;
            var first = AppHarness.Navigation.CurrentPage;
            // The flyout is opened first so the test can check that choosing an item closes it.
            main.IsPresented = true;
            var menu = ((FlyoutPageMainPageFlyout)main.Flyout).ListView;

            // Choosing "Search" pushes a new SearchPage rather than reusing the current one. It
            // also closes the flyout and clears the list selection, as the asserts below check.
            menu.SelectedItem = menu.ItemsSource.Cast<FlyoutPageMainPageFlyoutMenuItem>().Single(i => i.Title == "Search");

            var search = Assert.IsType<SearchPage>(AppHarness.Navigation.CurrentPage);
            Assert.NotSame(first, search);
            Assert.Equal("Search", search.Title);
            Assert.False(main.IsPresented);
            Assert.Null(menu.SelectedItem);
        }

        [Fact]
        public async Task SearchBarListsMatchingChainsAndEitherListSelects()
        {
            var search = await StartOnSearchPage();
            var viewModel = (SearchPageViewModel)search.BindingContext;
            var searchBar = search.Find<SearchBar>("sbSearch");
            var list = search.Find<ListView>("lvFilteredChains");
            var picker = search.Find<Picker>("pickChains");
            // A picker selection is made first so the test can check that choosing from the
            // filtered list overrides it.
            picker.SelectedIndex = 1;

            // IsFocused is read-only for callers, so focus is set through its property key in the
            // way a platform renderer would.
            searchBar.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
            // Focus slides the slSearch layout up by 125 units, which is why a fixed -125 is
            // awaited.
            await AppHarness.WaitFor(() => search.Find<StackLayout>("slSearch").TranslationY == -125);
            // A single character leaves the filtered list hidden.
            searchBar.Text = "o";
            Assert.False(list.IsVisible);
            // "OK" matches only "Booknook", which contains "ok" in lower case, so matching ignores
            // case.
            searchBar.Text = "OK";
            Assert.Equal(new[] { "Booknook" }, list.ItemsSource.Cast<Chain>().Select(c => c.Name));
            Assert.True(list.IsVisible);

            // Choosing from the list sets SelectedChain, moves the picker to the same Chain
            // object, hides the list and clears the search text.
            list.SelectedItem = list.ItemsSource.Cast<Chain>().Single();
            Assert.Equal("BKN", viewModel.SelectedChain.Code);
            Assert.Same(viewModel.SelectedChain, picker.SelectedItem);
            Assert.False(list.IsVisible);
            Assert.Null(searchBar.Text);

            // The picker now points at Booknook at index 0, so setting index 1 is a real change
            // and yields the "PGT" chain.
            picker.SelectedIndex = 1;
            Assert.Equal("PGT", viewModel.SelectedChain.Code);
        }

        [Fact]
        public async Task ContinueNeedsAChainAndAStoreTheBackendKnows()
        {
            var search = await StartOnSearchPage();
            var store = search.Find<Entry>("enStoreNumber");
            var button = search.Find<Button>("btnShowScanner");

            // A store number with no chain selected is refused before any backend call, and the
            // button stays enabled.
            store.Text = "12";
            button.Click();
            await AppHarness.WaitFor(() => AppHarness.Output.Contains("[alert] Alert: Please select a Chain and enter a store number"));
            Assert.True(button.IsEnabled);

            search.Find<Picker>("pickChains").SelectedIndex = 0;
            // A chain with a non-numeric store gets the same alert.
            store.Text = "twelve";
            button.Click();
            // Output accumulates across the test, so the second identical alert is detected by
            // counting two matches.
            await AppHarness.WaitFor(() => Regex.Matches(AppHarness.Output, "Please select a Chain and enter a store number").Count == 2);
            Assert.True(button.IsEnabled);

            store.Text = "99";
            button.Click();
            // "99" passes local checks but the backend rejects it. The button is disabled while
            // the check runs, so the test waits for it to come back.
            await AppHarness.WaitFor(() => AppHarness.Output.Contains("[alert] Alert: Invalid chain/store combination"));
            await AppHarness.WaitFor(() => button.IsEnabled);

            store.Text = "12";
            await AppHarness.WithoutBackend(async () =>
            {
                button.Click();
                await AppHarness.WaitFor(() => AppHarness.Output.Contains("[alert] Alert: An error occurred while validating the chain/store combination."));
            });
            await AppHarness.WaitFor(() => button.IsEnabled);

            // "12" for BKN is accepted, and the new SplitViewPage carries the chain code and store
            // number.
            button.Click();
            await AppHarness.WaitFor(() => AppHarness.Navigation.CurrentPage is SplitViewPage);
            var split = (SplitViewPage)AppHarness.Navigation.CurrentPage;
            Assert.Equal(("BKN", "12"), (split.ChainCode, split.StoreNumber));
        }

        [Fact]
        public async Task ScanningLooksUpTheCodeAndShowsThePlacements()
        {
            var search = await StartOnSearchPage();
            // The split page is pushed directly with a chain and store, skipping the search-page
            // validation.
            var split = new SplitViewPage { ChainCode = "BKN", StoreNumber = "12" };
            await search.Navigation.PushAsync(split);
            var viewModel = (SplitViewPageViewModel)split.BindingContext;
            // Showing the split page switches the shared default camera on.
            Assert.Equal(FrameSourceState.On, Camera.GetDefaultCamera().CurrentState);

            // An unknown code shows an alert naming the chain and store, then turns capture back
            // on without showing results.
            Scan(viewModel, "9780000000002");
            await AppHarness.WaitFor(() => AppHarness.Output.Contains("[alert] Alert: No match was found for BKN 12"));
            await AppHarness.WaitFor(() => viewModel.BarcodeCapture.Enabled);
            Assert.False(viewModel.IsResultsListVisible);

            await AppHarness.WithoutBackend(async () =>
            {
                Scan(viewModel, TwoPlacements);
                await AppHarness.WaitFor(() => AppHarness.Output.Contains("[alert] Alert: An error occurred while retrieving book information."));
            });
            await AppHarness.WaitFor(() => viewModel.BarcodeCapture.Enabled);

            // A code with placements disables capture, hides the scanner layout and lists one row
            // per fixture. Because there is more than one placement, the multiple-placement notice
            // and its enclosing StackLayout are shown.
            Scan(viewModel, TwoPlacements);
            await AppHarness.WaitFor(() => viewModel.IsResultsListVisible);
            Assert.False(viewModel.BarcodeCapture.Enabled);
            Assert.False(split.Find<AbsoluteLayout>("scannerLayout").IsVisible);
            Assert.Equal(new[] { "Fiction Wall", "Front Table" }, ((IEnumerable<BookSetting>)split.Find<ListView>("listResults").ItemsSource).Select(b => b.FixtureName));
            var labels = split.Labels();
            Assert.Contains("The Lighthouse Keeper", labels);
            Assert.Contains(viewModel.MultipleAlertText, labels);
            Assert.True(split.Find<Label>("lbMultiAlert").Parent is StackLayout notice && notice.IsVisible);

            // "Scan Again" empties the results and restores capture and the scanner layout.
            split.Click("Scan Again");
            Assert.Empty(viewModel.Results);
            Assert.False(viewModel.IsResultsListVisible);
            Assert.True(viewModel.BarcodeCapture.Enabled);
            Assert.True(split.Find<AbsoluteLayout>("scannerLayout").IsVisible);

            // Leaving the split page turns the camera back off.
            await search.Navigation.PopAsync();
            Assert.Equal(FrameSourceState.Off, Camera.GetDefaultCamera().CurrentState);
        }

        [Fact]
        public async Task ResultsPageScansAgainAndSearchesAgain()
        {
            var search = await StartOnSearchPage();
            // A single found placement, so the results page must not show the multiple-placement
            // notice.
            var placement = new BookSetting { WasBookFound = true, Title = "A Year of Small Gardens", FixtureName = "Home and Garden", ChainCode = "BKN", StoreNumber = "12" };
            var results = new ScanResultsPage(new List<BookSetting> { placement });
            await search.Navigation.PushAsync(results);
            var viewModel = (ScanResultsViewModel)results.BindingContext;
            Assert.Contains("Home and Garden", results.Labels());
            Assert.False(viewModel.DisplayMultipleAlert);

            // A second results page is pushed so that the back button can be checked to pop only
            // that page.
            await search.Navigation.PushAsync(new ScanResultsPage(new List<BookSetting> { placement }));
            AppHarness.Navigation.SendBackButtonPressed();
            // There is no state to poll here, so a fixed 200 ms wait lets the back navigation
            // finish before the page is compared.
            await Task.Delay(200);
            Assert.Same(results, AppHarness.Navigation.CurrentPage);

            // ScanAgain opens a ScannerPage carrying the chain and store taken from the results
            // page's placement.
            var scanner = await ScanAgain(results);
            Assert.Equal(("BKN", "12"), (scanner.ChainCode, scanner.StoreNumber));
            // Cancelling returns to the results page with the original placement untouched.
            scanner.Find<Button>("btnCancelScan").Click();
            await AppHarness.WaitFor(() => AppHarness.Navigation.CurrentPage == results);
            Assert.Same(placement, viewModel.BookSettings.Single());

            scanner = await ScanAgain(results);
            // Setting ScannerResult and then popping the scanner makes the results page look up
            // that code when it reappears; here two placements replace the one and raise the
            // notice.
            scanner.ScannerResult = TwoPlacements;
            await search.Navigation.PopAsync();
            await AppHarness.WaitFor(() => viewModel.DisplayMultipleAlert);
            Assert.Equal(2, viewModel.BookSettings.Count);

            scanner = await ScanAgain(results);
            scanner.ScannerResult = OnePlacement;
            // A failed lookup shows an alert and keeps the previous two placements.
            await AppHarness.WithoutBackend(async () =>
            {
                await search.Navigation.PopAsync();
                await AppHarness.WaitFor(() => AppHarness.Output.Contains("[alert] Alert: An error occurred while retrieving book information."));
            });
            Assert.Equal(2, viewModel.BookSettings.Count);

            scanner = await ScanAgain(results);
            scanner.ScannerResult = "9780000000002";
            await search.Navigation.PopAsync();
            // For an unmatched code, the results page alerts and opens a new ScannerPage, which is
            // told apart from the old one by reference.
            await AppHarness.WaitFor(() => AppHarness.Navigation.CurrentPage is ScannerPage again && again != scanner);
            Assert.Contains("[alert] Alert: No match was found for BKN 12", AppHarness.Output);

            // The new scanner is popped before "Search Again" is clicked, which returns to the
            // original search page.
            await search.Navigation.PopAsync();
            results.Click("Search Again");
            await AppHarness.WaitFor(() => AppHarness.Navigation.CurrentPage == search);
        }

        [Fact]
        public void DataCaptureViewTemplateShowsTheContextAndTheCapture()
        {
            AppHarness.Start();
            var viewModel = new SplitViewPageViewModel();
            var scanner = new ScannerView { BindingContext = viewModel };
            // Bindings use the view-model property names, so the template's DataCaptureView and
            // overlay receive the same objects.
            scanner.SetBinding(ScannerView.DataCaptureContextProperty, nameof(viewModel.DataCaptureContext));
            scanner.SetBinding(ScannerView.BarcodeCaptureProperty, nameof(viewModel.BarcodeCapture));
            scanner.SetBinding(ScannerView.ViewfinderProperty, nameof(viewModel.Viewfinder));

            // Applying the app-level template builds one DataCaptureView child holding a single
            // barcode capture overlay, both fed from the ScannerView's bindable properties.
            scanner.ControlTemplate = (ControlTemplate)Application.Current.Resources["DataCaptureViewTemplate"];

            var view = Assert.IsType<DataCaptureView>(scanner.Children.Single());
            var overlay = Assert.IsType<BarcodeCaptureOverlay>(view.Overlays.Single());
            Assert.Same(viewModel.DataCaptureContext, view.DataCaptureContext);
            Assert.Same(viewModel.BarcodeCapture, overlay.BarcodeCapture);
            Assert.Same(viewModel.Viewfinder, overlay.Viewfinder);
            Assert.Equal(BarcodeCaptureOverlayStyle.Frame, overlay.Style);
        }

        private static async Task<SearchPage> StartOnSearchPage()
        {
            AppHarness.Start();
            var search = (SearchPage)AppHarness.Navigation.CurrentPage;
            // Waiting for the three chains means later tests can rely on picker indexes 0 to 2.
            await AppHarness.WaitFor(() => search.Find<Picker>("pickChains").Items.Count == 3);
            return search;
        }

        private static async Task<ScannerPage> ScanAgain(ScanResultsPage results)
        {
            // This clicks the button labelled "Scan Again" and returns the ScannerPage it pushes.
            results.Click("Scan Again");
            await AppHarness.WaitFor(() => AppHarness.Navigation.CurrentPage is ScannerPage);
            return (ScannerPage)AppHarness.Navigation.CurrentPage;
        }

        /// <summary>
        /// The licence is refused, so no frame is processed: the engine's callback is called as
        /// the engine would on a recognized code.
        /// </summary>
        private static void Scan(SplitViewPageViewModel viewModel, string code)
        {
            // DependencyRegistry maps the app's BarcodeCapture wrapper to the engine object behind
            // it.
            var engine = (NativeCapture)DependencyRegistry<NativeMode>.Get(viewModel.BarcodeCapture);
            // The session holds one barcode with the given data, EAN-13/UPC-A symbology and no
            // encoding ranges.
            var session = new NativeCaptureSession(new[] { new NativeBarcode(code, NativeSymbology.Ean13Upca, new NativeRange[0]) });
            // Single requires exactly one engine listener, the one the wrapper registered. Calling
            // it runs the same path a recognised frame would take.
            engine.Listeners.Single().OnBarcodeScanned(engine, session, null);
        }
    }
}
