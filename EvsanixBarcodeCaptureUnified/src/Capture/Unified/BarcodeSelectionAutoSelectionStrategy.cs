/*
 * Public auto selection strategy with no settings of its own: the constructor asks the static
 * Factory for an implementation object, and the internal Current property hands that object to the
 * library, throwing the ArgumentValidation exception when the factory produced none.
 */
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified
{
    /// <summary>
    /// Aimer strategy that selects the code under the aimer without a tap.
    /// </summary>
    public class BarcodeSelectionAutoSelectionStrategy : IBarcodeSelectionStrategy
    {
        public static bool IsSupported { get { return Factory.IsSupported; } }

        public BarcodeSelectionAutoSelectionStrategy()
        {
            implementation = Factory.Create(this);
        }

        internal BarcodeSelectionAutoSelectionStrategyAbstract Current => implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();

        /// <summary>
        /// Settable, so a different factory can be swapped in; IsSupported and every later
        /// constructor read whichever factory is set at that moment.
        /// </summary>
        internal static BarcodeSelectionAutoSelectionStrategyFactory Factory { get; set; } = new BarcodeSelectionAutoSelectionStrategyFactory();
        private readonly BarcodeSelectionAutoSelectionStrategyAbstract implementation;
    }
}
