using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Core.Capture.Unified;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified
{
    /// <summary>
    /// Tap selection of Barcode Selection mode.
    /// 
    /// The tap selection allows users to freeze the preview and select up to
    /// three codes simultaneously, by placing the selection crosshair on a code and tapping the screen.
    /// </summary>
    public class BarcodeSelectionTapSelection : IBarcodeSelectionType
    {
        /// <summary>
        /// A boolean value indicating whether the Barcode Selection mode is supported on the
        /// current device. If not supported, instances of <see cref="BarcodeSelectionTapSelection"/> will
        /// throw a <see cref="MissingMethodException" />.
        /// </summary>
        public static bool IsSupported { get { return Factory.IsSupported; } }

        /// Create an instance of the tap selection type of the barcode selection mode, using default values.
        public static BarcodeSelectionTapSelection Create()
        {
            if (!IsSupported)
                throw ArgumentValidation.NotImplementedInReferenceAssembly();
            return new BarcodeSelectionTapSelection();
        }

        /// <summary>
        /// Create an instance of the tap selection type of the barcode selection mode.
        /// </summary>
        /// <param name="freezeBehavior">The freeze behavior, wether to freeze the preview or not while selecting barcodes.</param>
        /// <param name="tapBehavior">The tap behavior, wether to be toggle the tapped barcode or select it without deselection other.</param>
        public static BarcodeSelectionTapSelection Create(BarcodeSelectionFreezeBehavior freezeBehavior, BarcodeSelectionTapBehavior tapBehavior)
        {
            if (!IsSupported)
                throw ArgumentValidation.NotImplementedInReferenceAssembly();
            return new BarcodeSelectionTapSelection(freezeBehavior, tapBehavior);
        }

        public BarcodeSelectionFreezeBehavior FreezeBehavior
        {
            get { return Current.FreezeBehavior; }
            set { Current.FreezeBehavior = value; }
        }

        public BarcodeSelectionTapBehavior TapBehavior
        {
            get { return Current.TapBehavior; }
            set { Current.TapBehavior = value; }
        }


        /// <summary>
        /// The factory may return null; Current throws on first use in that case.
        /// </summary>
        internal BarcodeSelectionTapSelection()
        {
            implementation = Factory.Create(this);
        }
        /// <summary>
        /// Builds the platform tap selection with the given freeze and tap behaviors instead of the
        /// defaults.
        /// </summary>
        internal BarcodeSelectionTapSelection(BarcodeSelectionFreezeBehavior freezeBehavior, BarcodeSelectionTapBehavior tapBehavior)
        {
            implementation = Factory.Create(freezeBehavior, tapBehavior, this);
        }

        internal BarcodeSelectionTapSelectionAbstract Current => implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();

        internal static BarcodeSelectionTapSelectionFactory Factory { get; set; } = new BarcodeSelectionTapSelectionFactory();
        private readonly BarcodeSelectionTapSelectionAbstract implementation;
    }
}
