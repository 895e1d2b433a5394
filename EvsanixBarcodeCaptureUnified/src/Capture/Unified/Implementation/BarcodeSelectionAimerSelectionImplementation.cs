/*
 * Wraps a platform aimer selection behind the unified abstract type and links the two objects both
 * ways in DependencyRegistry, so either one can be looked up from the other.
 */
using Evsanix.DataCapture.Barcode.Selection.Capture;
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Implementation
{
    class BarcodeSelectionAimerSelectionImplementation : BarcodeSelectionAimerSelectionAbstract
    {
        public Barcode.Selection.Capture.BarcodeSelectionAimerSelection PlatformImpl { get; private set; }

        public BarcodeSelectionAimerSelectionImplementation(BarcodeSelectionAimerSelection barcodeSelectionAimerSelection) : base()
        {
            PlatformImpl = Barcode.Selection.Capture.BarcodeSelectionAimerSelection.Create();
            // Both directions are registered so that lookups work starting from either the
            // platform or the unified selection object.
            DependencyRegistry<IBarcodeSelectionType>.Add(PlatformImpl, barcodeSelectionAimerSelection); 
            DependencyRegistry<Barcode.Selection.Capture.IBarcodeSelectionType>.Add(barcodeSelectionAimerSelection, PlatformImpl);
        }

        public override IBarcodeSelectionStrategy SelectionStrategy
        {
            // Strategies are translated through the registry, so only strategies whose pairs were
            // registered, as the auto strategy's constructor does, can be read back or assigned.
            get { return DependencyRegistry<IBarcodeSelectionStrategy>.Get(PlatformImpl.SelectionStrategy); }
            set { PlatformImpl.SelectionStrategy = DependencyRegistry<Barcode.Selection.Capture.IBarcodeSelectionStrategy>.Get(value); }
        }
    }
}
