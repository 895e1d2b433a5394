/*
 * Builds a new engine tap selection for each shared tap selection and records the pair in both
 * registries, which is what lets BarcodeSelectionSettingsImplementation.SelectionType map it both
 * ways. FreezeBehavior and TapBehavior convert between shared and engine enums by casting, so the
 * two enums must keep matching underlying values.
 */
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Implementation
{
    /// <summary>
    /// Creates the platform tap selection and records both directions of the mapping, as the
    /// aimer selection does.
    /// </summary>
    class BarcodeSelectionTapSelectionImplementation : BarcodeSelectionTapSelectionAbstract
    {
        public Barcode.Selection.Capture.BarcodeSelectionTapSelection PlatformImpl { get; private set; }

        public BarcodeSelectionTapSelectionImplementation(BarcodeSelectionTapSelection barcodeSelectionTapSelection)
        {
            PlatformImpl = new Barcode.Selection.Capture.BarcodeSelectionTapSelection();
            // Registered inside the constructor, so the object can be assigned to settings
            // immediately after creation.
            DependencyRegistry<IBarcodeSelectionType>.Add(PlatformImpl, barcodeSelectionTapSelection);
            DependencyRegistry<Barcode.Selection.Capture.IBarcodeSelectionType>.Add(barcodeSelectionTapSelection, PlatformImpl);
        }

        public override BarcodeSelectionFreezeBehavior FreezeBehavior
        {
            // A plain cast: an engine value with no shared member comes through as an unnamed enum
            // value, not an error.
            get => (BarcodeSelectionFreezeBehavior)PlatformImpl.FreezeBehavior;
            set => PlatformImpl.FreezeBehavior = (Barcode.Selection.Capture.BarcodeSelectionFreezeBehavior)value;
        }

        public override BarcodeSelectionTapBehavior TapBehavior
        {
            get => (BarcodeSelectionTapBehavior)PlatformImpl.TapBehavior;
            set => PlatformImpl.TapBehavior = (Barcode.Selection.Capture.BarcodeSelectionTapBehavior)value;
        }
    }
}
