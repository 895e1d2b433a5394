using System;
using System.Threading.Tasks;
using Evsanix.DataCapture.Barcode.Capture.Unified.Shared;
using Evsanix.DataCapture.Barcode.Feedback.Unified;
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Core.Capture.Unified;
using Evsanix.DataCapture.Core.Common.Geometry.Unified;
using Evsanix.DataCapture.Core.Source.Unified;

namespace Evsanix.DataCapture.Barcode.Capture.Unified
{
    /// <summary>
    /// Capture mode that recognizes barcodes and reports each recognized code at once, to its
    /// listeners and through <see cref="BarcodeScanned"/>.
    /// </summary>
    public class BarcodeCapture : IDataCaptureMode
    {
        public static bool IsSupported => Factory.IsSupported;

        /// <summary>
        /// Creates the mode and adds it to <paramref name="context"/>, where one is given.
        /// </summary>
        public static BarcodeCapture Create(DataCaptureContext context, BarcodeCaptureSettings settings)
        {
            if (!IsSupported)
                throw ArgumentValidation.NotImplementedInReferenceAssembly();
            return new BarcodeCapture(context, ArgumentValidation.RequireNotNull(settings, nameof(settings)));
        }

        public bool Enabled { get { return Current.Enabled; } set { Current.Enabled = value; } }

        /// <summary>
        /// The data capture context this mode is attached to, null if added to no context.
        /// </summary>
        public DataCaptureContext Context => Current.Context;

        public PointWithUnit? PointOfInterest { get { return Current.PointOfInterest; } set { Current.PointOfInterest = value; } }

        public BarcodeCaptureFeedback Feedback
        {
            get { return Current.Feedback; }
            set { Current.Feedback = ArgumentValidation.RequireNotNull(value, nameof(Feedback)); }
        }

        /// <summary>
        /// The camera settings recommended for barcode capture.
        /// </summary>
        public static CameraSettings RecommendedCameraSettings
        {
            get
            {
                if (!IsSupported)
                    throw ArgumentValidation.NotImplementedInReferenceAssembly();
                return BarcodeCaptureAbstract.RecommendedCameraSettings?.Invoke() ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();
            }
        }

        public Task ApplySettingsAsync(BarcodeCaptureSettings settings)
        {
            return Current.ApplySettingsAsync(ArgumentValidation.RequireNotNull(settings, nameof(settings)));
        }

        public void AddListener(IBarcodeCaptureListener listener)
        {
            Current.AddListener(ArgumentValidation.RequireNotNull(listener, nameof(listener)));
        }

        public void RemoveListener(IBarcodeCaptureListener listener)
        {
            Current.RemoveListener(ArgumentValidation.RequireNotNull(listener, nameof(listener)));
        }

        /// <summary>
        /// Occurs when barcodes were recognized.
        /// </summary>
        public event EventHandler<BarcodeCaptureEventArgs> BarcodeScanned { add { Current.BarcodeScanned += value; } remove { Current.BarcodeScanned -= value; } }

        /// <summary>
        /// Occurs when the session was updated.
        /// </summary>
        public event EventHandler<BarcodeCaptureEventArgs> SessionUpdated { add { Current.SessionUpdated += value; } remove { Current.SessionUpdated -= value; } }

        internal BarcodeCapture(DataCaptureContext context, BarcodeCaptureSettings settings)
        {
            implementation = Factory.Create(context, settings, this);
        }

        internal BarcodeCaptureAbstract Current => implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();

        internal static BarcodeCaptureFactory Factory { get; set; } = new BarcodeCaptureFactory();
        private readonly BarcodeCaptureAbstract implementation;
    }

    /// <summary>
    /// Listener for the results of a <see cref="BarcodeCapture"/>.
    /// </summary>
    public interface IBarcodeCaptureListener
    {
        void OnBarcodeScanned(BarcodeCapture barcodeCapture, BarcodeCaptureSession session, Core.Data.Unified.IFrameData frameData);

        void OnSessionUpdated(BarcodeCapture barcodeCapture, BarcodeCaptureSession session, Core.Data.Unified.IFrameData frameData);
    }

    /// <summary>
    /// The mode, its session and the frame of a barcode capture result.
    /// </summary>
    public class BarcodeCaptureEventArgs : EventArgs
    {
        public BarcodeCaptureEventArgs(BarcodeCapture barcodeCapture, BarcodeCaptureSession session, Core.Data.Unified.IFrameData frameData)
        {
            BarcodeCapture = barcodeCapture;
            Session = session;
            FrameData = frameData;
        }

        public BarcodeCapture BarcodeCapture { get; }

        public BarcodeCaptureSession Session { get; }

        public Core.Data.Unified.IFrameData FrameData { get; }
    }
}
