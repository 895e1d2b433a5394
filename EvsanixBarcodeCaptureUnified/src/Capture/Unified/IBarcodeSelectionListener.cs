using Evsanix.DataCapture.Core.Data.Unified;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified
{
    /// <summary>
    /// Listener for the selections of a <see cref="BarcodeSelection"/>.
    /// </summary>
    public interface IBarcodeSelectionListener
    {
        void OnSelectionUpdated(BarcodeSelection barcodeSelection, BarcodeSelectionSession session, IFrameData frameData);

        void OnSessionUpdated(BarcodeSelection barcodeSelection, BarcodeSelectionSession session, IFrameData frameData);
    }

    /// <summary>
    /// How barcodes are selected: <see cref="BarcodeSelectionTapSelection"/> or <see cref="BarcodeSelectionAimerSelection"/>.
    /// </summary>
    public interface IBarcodeSelectionType
    {
    }

    /// <summary>
    /// How the aimer selection picks codes: <see cref="BarcodeSelectionManualSelectionStrategy"/> or
    /// <see cref="BarcodeSelectionAutoSelectionStrategy"/>.
    /// </summary>
    public interface IBarcodeSelectionStrategy
    {
    }
}
