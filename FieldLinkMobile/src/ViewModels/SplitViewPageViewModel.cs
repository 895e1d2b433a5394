/*
 * Drives the scan-and-lookup page. The constructor builds the capture context, the camera and a
 * barcode mode that reads only EAN-13/UPC-A, EAN-8 and UPC-E, with this object as its listener.
 * Each scan disables the mode and asks the backend for the item's placements in ChainCode and
 * StoreNumber. The view model then either shows the results or shows an alert and re-enables
 * scanning; after results are shown, ClearResults re-enables it. The camera is switched on and off
 * only through OnResumeAsync and OnSleep.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Evsanix.DataCapture.Barcode.Capture.Unified;
using Evsanix.DataCapture.Barcode.Data.Unified;
using Evsanix.DataCapture.Core.Capture.Unified;
using Evsanix.DataCapture.Core.Data.Unified;
using Evsanix.DataCapture.Core.Source.Unified;
using Evsanix.DataCapture.Core.UI.Unified;
using FieldLinkMobile.Models;

namespace FieldLinkMobile.ViewModels
{
    /// <summary>
    /// The scanner and, once a book is found, its placements. The camera runs while the page
    /// shows; a recognized code is looked up for the page's chain and store.
    /// </summary>
    public class SplitViewPageViewModel : BaseViewModel, IBarcodeCaptureListener
    {
        private readonly Camera camera;
        private List<BookSetting> results = new List<BookSetting>();
        private bool isResultsListVisible;
        private bool displayMultipleAlert;

        public SplitViewPageViewModel()
        {
            DataCaptureContext = DataCaptureContext.ForLicenseKey(AppSettingsManager.Settings["Evsanix:LicenseKey"]);
            camera = Camera.GetDefaultCamera(BarcodeCapture.RecommendedCameraSettings);
            // Not awaited; construction carries on while the frame source is attached.
            DataCaptureContext.SetFrameSourceAsync(camera);

            var settings = BarcodeCaptureSettings.Create();
            settings.EnableSymbologies(new HashSet<Symbology> { Symbology.Ean13Upca, Symbology.Ean8, Symbology.Upce });
            BarcodeCapture = BarcodeCapture.Create(DataCaptureContext, settings);
            BarcodeCapture.AddListener(this);
            Viewfinder = new RectangularViewfinder();
        }

        /// <summary>
        /// Both go into the lookup request unchanged; the store number stays a string here, as
        /// LocationID.
        /// </summary>
        public string ChainCode { get; set; }

        public string StoreNumber { get; set; }

        public DataCaptureContext DataCaptureContext { get; }

        public BarcodeCapture BarcodeCapture { get; }

        public IViewfinder Viewfinder { get; }

        public List<BookSetting> Results
        {
            get => results;
            private set => SetProperty(ref results, value);
        }

        public bool IsResultsListVisible
        {
            get => isResultsListVisible;
            private set => SetProperty(ref isResultsListVisible, value);
        }

        public bool DisplayMultipleAlert
        {
            get => displayMultipleAlert;
            private set => SetProperty(ref displayMultipleAlert, value);
        }

        public Task OnResumeAsync() => camera.SwitchToDesiredStateAsync(FrameSourceState.On);

        /// <summary>
        /// The returned task is dropped, so OnSleep returns before the camera is off and any
        /// failure goes unobserved.
        /// </summary>
        public void OnSleep() => camera.SwitchToDesiredStateAsync(FrameSourceState.Off);

        /// <summary>
        /// Hides the results and scans again.
        /// </summary>
        public void ClearResults()
        {
            // A new list rather than clearing the old one, so SetProperty sees a different
            // reference and raises the change.
            Results = new List<BookSetting>();
            DisplayMultipleAlert = false;
            IsResultsListVisible = false;
            BarcodeCapture.Enabled = true;
        }

        /// <summary>
        /// Scanning pauses while the code is looked up; it goes on when nothing matches or the
        /// lookup fails.
        /// </summary>
        public async void OnBarcodeScanned(BarcodeCapture barcodeCapture, BarcodeCaptureSession session, IFrameData frameData)
        {
            // Only the first newly recognized code is used; a callback with none changes nothing.
            var barcode = session.NewlyRecognizedBarcodes.FirstOrDefault();
            if (barcode == null) return;
            // Disabled before the first await, so further recognitions start no second lookup
            // while this one runs.
            BarcodeCapture.Enabled = false;

            var request = new StoreFixtureTitleRequest { RetailerID = ChainCode, LocationID = StoreNumber, ItemNumber = barcode.Data };
            List<BookSetting> bookSettings;
            try
            {
                // A null reply stays null through ?. and is handled below like an empty list.
                bookSettings = (await GetBookSettings(request, CancellationToken.None))?.ToList();
            }
            catch (Exception ex)
            {
                // The alert is awaited, so scanning resumes only after it is dismissed; the log
                // call is not awaited.
                await UserDialogs.Instance.AlertAsync("An error occurred while retrieving book information.", "Alert");
                LogError(ex, "FieldLinkMobile.ViewModels.SplitViewPageViewModel.OnBarcodeScanned");
                BarcodeCapture.Enabled = true;
                return;
            }

            if (bookSettings == null || bookSettings.Count == 0)
            {
                // For chain ABC and store 12 this reads "No match was found for ABC 12"; the
                // scanned code is not shown.
                await UserDialogs.Instance.AlertAsync("No match was found for " + request.RetailerID + " " + request.LocationID, "Alert");
                BarcodeCapture.Enabled = true;
                return;
            }

            Results = bookSettings;
            // Two or more placements turn on the multiple-placement notice flag.
            DisplayMultipleAlert = bookSettings.Count > 1;
            // Scanning stays disabled here; ClearResults turns it back on.
            IsResultsListVisible = true;
        }

        /// <summary>
        /// Left empty: results are handled only in OnBarcodeScanned.
        /// </summary>
        public void OnSessionUpdated(BarcodeCapture barcodeCapture, BarcodeCaptureSession session, IFrameData frameData)
        {
        }
    }
}
