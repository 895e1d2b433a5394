/*
 * Declares the framework neutral contract that BarcodeSelectionImplementation fulfills, the
 * factory that builds it, and the abstract session contract. Because the factory's IsSupported and
 * Create are virtual, a subclass can supply another implementation or report no support.
 */
using System;
using System.Threading.Tasks;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Implementation;
using Evsanix.DataCapture.Barcode.Selection.Feedback.Unified;
using Evsanix.DataCapture.Core.Capture.Unified;
using Evsanix.DataCapture.Core.Common.Geometry.Unified;
using Evsanix.DataCapture.Core.Source.Unified;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared
{
    /// <summary>
    /// Describes the framework neutral abstract API for <see cref="BarcodeSelection"/>.
    /// </summary>
    internal abstract class BarcodeSelectionAbstract
    {
        /// <summary>
        /// Provides the recommended camera settings; shared by every instance.
        /// </summary>
        public static Func<CameraSettings> RecommendedCameraSettings { get; set; } = BarcodeSelectionImplementation.GetRecommendedCameraSettings;

        public abstract bool Enabled { get; set; }

        public abstract BarcodeSelectionFeedback Feedback { get; set; }

        public abstract DataCaptureContext Context { get; }

        public abstract PointWithUnit? PointOfInterest { get; set; }

        public abstract Task ApplySettingsAsync(BarcodeSelectionSettings settings);

        /// <summary>
        /// BarcodeSelectionImplementation ignores a listener that is already added and a removal of
        /// one never added.
        /// </summary>
        public abstract void AddListener(IBarcodeSelectionListener listener);

        public abstract void RemoveListener(IBarcodeSelectionListener listener);

        public abstract void Reset();

        public abstract void UnfreezeCamera();

        /// <summary>
        /// In BarcodeSelectionImplementation both events are raised after all listeners for the
        /// same update.
        /// </summary>
        public abstract event EventHandler<BarcodeSelectionEventArgs> SessionUpdated;

        public abstract event EventHandler<BarcodeSelectionEventArgs> SelectionUpdated;
    }

    /// <summary>
    /// Factory for BarcodeSelection.
    /// </summary>
    internal class BarcodeSelectionFactory
    {
        public virtual bool IsSupported => true;

        /// <summary>
        /// context may be null, leaving the mode in no context; each call creates a separate engine
        /// mode and registers a new redirector with it.
        /// </summary>
        public virtual BarcodeSelectionAbstract Create(DataCaptureContext context, BarcodeSelectionSettings settings, BarcodeSelection barcodeSelection)
        {
            return new BarcodeSelectionImplementation(context, settings, barcodeSelection);
        }
    }

    /// <summary>
    /// Describes the framework neutral abstract API for <see cref="BarcodeSelectionSession"/>.
    /// </summary>
    internal abstract class BarcodeSelectionSessionAbstract
    {
        /// <summary>
        /// In BarcodeSelectionSessionImplementation these lists are freshly wrapped on every read.
        /// </summary>
        public abstract System.Collections.Generic.IList<Data.Unified.Barcode> NewlySelectedBarcodes { get; }

        public abstract System.Collections.Generic.IList<Data.Unified.Barcode> NewlyUnselectedBarcodes { get; }

        public abstract System.Collections.Generic.IList<Data.Unified.Barcode> SelectedBarcodes { get; }

        public abstract void Reset();

        public abstract int GetCount(Data.Unified.Barcode barcode);

        public abstract long FrameSequenceId { get; }

        public abstract int LastProcessedFrameId { get; }
    }
}
