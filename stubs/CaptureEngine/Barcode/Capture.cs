// Stand-in for the capture engine's barcode capture mode. Its listeners are told of each
// recognized barcode; a mode on a refused context recognizes none.
using System.Collections.Generic;
using System.Threading.Tasks;
using Evsanix.DataCapture.Core.Capture;
using Evsanix.DataCapture.Core.Common.Geometry;
using Evsanix.DataCapture.Core.Data;
using Evsanix.DataCapture.Core.Source;

namespace Evsanix.DataCapture.Barcode.Capture
{
    using Barcode = Evsanix.DataCapture.Barcode.Data.Barcode;

    public class BarcodeCapture : DataCaptureMode
    {
        private readonly List<IBarcodeCaptureListener> listeners = new List<IBarcodeCaptureListener>();

        private BarcodeCapture(BarcodeCaptureSettings settings)
        {
            Settings = settings;
        }

        /// <summary>
        /// Makes the mode and adds it to the context where one is given.
        /// </summary>
        public static BarcodeCapture Create(DataCaptureContext context, BarcodeCaptureSettings settings)
        {
            var mode = new BarcodeCapture(settings);
            context?.AddMode(mode);
            return mode;
        }

        public static CameraSettings RecommendedCameraSettings => new CameraSettings { PreferredResolution = VideoResolution.FullHd };

        public BarcodeCaptureSettings Settings { get; private set; }

        public Feedback.BarcodeCaptureFeedback Feedback { get; set; } = Evsanix.DataCapture.Barcode.Feedback.BarcodeCaptureFeedback.DefaultFeedback;

        public PointWithUnit? PointOfInterest { get; set; }

        /// <summary>
        /// The listeners the mode tells of its results, in the order they were added.
        /// </summary>
        public IReadOnlyList<IBarcodeCaptureListener> Listeners => listeners;

        public Task ApplySettingsAsync(BarcodeCaptureSettings settings)
        {
            Settings = settings;
            return Task.CompletedTask;
        }

        public void AddListener(IBarcodeCaptureListener listener)
        {
            if (listener != null && !listeners.Contains(listener)) listeners.Add(listener);
        }

        public void RemoveListener(IBarcodeCaptureListener listener) => listeners.Remove(listener);
    }

    public class BarcodeCaptureSettings : Data.BarcodeModeSettings
    {
    }

    public class BarcodeCaptureSession
    {
        public BarcodeCaptureSession(IList<Barcode> newlyRecognizedBarcodes)
        {
            NewlyRecognizedBarcodes = newlyRecognizedBarcodes;
        }

        public IList<Barcode> NewlyRecognizedBarcodes { get; }
    }

    public interface IBarcodeCaptureListener
    {
        void OnBarcodeScanned(BarcodeCapture barcodeCapture, BarcodeCaptureSession session, IFrameData frameData);

        void OnSessionUpdated(BarcodeCapture barcodeCapture, BarcodeCaptureSession session, IFrameData frameData);
    }
}

namespace Evsanix.DataCapture.Barcode.Feedback
{
    public class BarcodeCaptureFeedback
    {
        public static BarcodeCaptureFeedback DefaultFeedback => new BarcodeCaptureFeedback { Success = Core.Common.Feedback.Feedback.DefaultFeedback };

        public Core.Common.Feedback.Feedback Success { get; set; } = new Core.Common.Feedback.Feedback();
    }
}
