using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Implementation
{
    /// <summary>
    /// Creates the platform manual strategy and registers the pair both ways, so it can be
    /// assigned to and read back from a selection type.
    /// </summary>
    class BarcodeSelectionManualSelectionStrategyImplementation : BarcodeSelectionManualSelectionStrategyAbstract
    {
        public Barcode.Selection.Capture.BarcodeSelectionManualSelectionStrategy PlatformImpl { get; private set; }

        public BarcodeSelectionManualSelectionStrategyImplementation(BarcodeSelectionManualSelectionStrategy barcodeSelectionManualSelectionStrategy)
        {
            PlatformImpl = new Barcode.Selection.Capture.BarcodeSelectionManualSelectionStrategy();
            DependencyRegistry<IBarcodeSelectionStrategy>.Add(PlatformImpl, barcodeSelectionManualSelectionStrategy);
            DependencyRegistry<Barcode.Selection.Capture.IBarcodeSelectionStrategy>.Add(barcodeSelectionManualSelectionStrategy, PlatformImpl);
        }
    }
}
