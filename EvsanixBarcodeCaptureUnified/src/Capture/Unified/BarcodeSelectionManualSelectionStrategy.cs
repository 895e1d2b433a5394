/*
 * Public manual selection strategy that carries no settings: each constructor call asks the static
 * Factory for an implementation object, and the library reaches it through Current, which throws
 * the ArgumentValidation exception when no implementation was produced.
 */
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified
{
    /// <summary>
    /// Aimer strategy that selects the code under the aimer when the user taps.
    /// </summary>
    public class BarcodeSelectionManualSelectionStrategy : IBarcodeSelectionStrategy
    {
        public static bool IsSupported { get { return Factory.IsSupported; } }

        public BarcodeSelectionManualSelectionStrategy()
        {
            implementation = Factory.Create(this);
        }

        internal BarcodeSelectionManualSelectionStrategyAbstract Current => implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();

        /// <summary>
        /// Settable, so replacing it changes both IsSupported and what strategies constructed
        /// afterwards are backed by; existing instances keep their implementation.
        /// </summary>
        internal static BarcodeSelectionManualSelectionStrategyFactory Factory { get; set; } = new BarcodeSelectionManualSelectionStrategyFactory();
        private readonly BarcodeSelectionManualSelectionStrategyAbstract implementation;
    }
}
