using JetBrains.Annotations;
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified
{
    /// <summary>
    /// Aimer Selection of Barcode Selection mode.
    ///
    /// The aimer mode is convenient for counting static rows of barcodes or codes, standing in a
    /// row. A visual representation of the aimer can be overlaid on a preview by the
    /// <see cref="BarcodeSelectionAimerSelectionView"/> class.
    /// </summary>
    public class BarcodeSelectionAimerSelection : IBarcodeSelectionType
    {
        /// <summary>
        /// A boolean value indicating whether the Barcode Selection mode is supported on the
        /// current device. If not supported, instances of <see cref="BarcodeSelectionAimerSelection"/> will
        /// throw a <see cref="MissingMethodException" />.
        /// </summary>
        public static bool IsSupported { get { return Factory.IsSupported; } }

        /// <summary>
        /// Creates a new BarcodeSelectionAimerSelection instance.
        ///
        /// By default, the <see cref="BarcodeSelectionManualSelectionStrategy"/> will be
        /// used for this mode.
        /// </summary>
        /// <returns>
        /// The new instance.
        /// </returns>
        [PublicAPI]
        public static BarcodeSelectionAimerSelection Create()
        {
            if (!IsSupported)
                throw ArgumentValidation.NotImplementedInReferenceAssembly();
            return new BarcodeSelectionAimerSelection();
        }

        /// <summary>
        /// Gets or sets the selection strategy used for the Aimer Selection mode.
        /// </summary>
        /// <remarks> 
        /// The selection strategy can either be <see cref="BarcodeSelectionManualSelectionStrategy"/>
        /// or <see cref="BarcodeSelectionAutoSelectionStrategy"/>.
        /// By default, <see cref="BarcodeSelectionManualSelectionStrategy"/> is used.
        /// </remarks>
        /// <value>
        /// The selection strategy.
        /// </value>
        [PublicAPI]
        public IBarcodeSelectionStrategy SelectionStrategy
        {
            get { return Current.SelectionStrategy; }
            set
            {
                if (!IsSupported)
                    throw ArgumentValidation.NotImplementedInReferenceAssembly();
                Current.SelectionStrategy = ArgumentValidation.RequireNotNull(value, nameof(SelectionStrategy));
            }
        }

        /// <summary>
        /// Runs the factory and then sets the default strategy; the order matters because the
        /// strategy setter needs the implementation.
        /// </summary>
        internal BarcodeSelectionAimerSelection()
        {
            implementation = Factory.Create(this);
            // Without an implementation the default strategy is skipped, since setting it would
            // throw.
            if (implementation != null)
            { 
                // Manual strategy is the documented default for aimer selection.
                SelectionStrategy = new BarcodeSelectionManualSelectionStrategy();
            }
        }

        /// <summary>
        /// Fails on first use when the factory produced nothing.
        /// </summary>
        internal BarcodeSelectionAimerSelectionAbstract Current => implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();

        internal static BarcodeSelectionAimerSelectionFactory Factory { get; set; } = new BarcodeSelectionAimerSelectionFactory();
        private readonly BarcodeSelectionAimerSelectionAbstract implementation;
    }
}
