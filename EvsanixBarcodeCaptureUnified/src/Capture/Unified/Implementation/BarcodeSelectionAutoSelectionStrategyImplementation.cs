/*
 * Pairs a unified auto selection strategy with a new platform auto strategy, registering each as
 * the other's counterpart in DependencyRegistry.
 */
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Implementation
{
    class BarcodeSelectionAutoSelectionStrategyImplementation : BarcodeSelectionAutoSelectionStrategyAbstract
    {
        public Barcode.Selection.Capture.BarcodeSelectionAutoSelectionStrategy PlatformImpl { get; private set; }

        public BarcodeSelectionAutoSelectionStrategyImplementation(BarcodeSelectionAutoSelectionStrategy barcodeSelectionAutoSelectionStrategy) : base()
        {
            PlatformImpl = new Barcode.Selection.Capture.BarcodeSelectionAutoSelectionStrategy();
            // The first entry lets the aimer selection's SelectionStrategy getter return this
            // unified object, and the second lets its setter pass on the platform one.
            DependencyRegistry<IBarcodeSelectionStrategy>.Add(PlatformImpl, barcodeSelectionAutoSelectionStrategy); 
            DependencyRegistry<Barcode.Selection.Capture.IBarcodeSelectionStrategy>.Add(barcodeSelectionAutoSelectionStrategy, PlatformImpl);
        }
    }
}
