using Evsanix.DataCapture.Barcode.Selection.Feedback.Unified.Shared;
using Evsanix.DataCapture.Core.Additions;

namespace Evsanix.DataCapture.Barcode.Selection.Feedback.Unified
{
    using Feedback = Evsanix.DataCapture.Core.Common.Feedback.Unified.Feedback;

    /// <summary>
    /// The feedback a <see cref="Capture.Unified.BarcodeSelection"/> emits when it selects a code.
    /// </summary>
    public class BarcodeSelectionFeedback
    {
        public static bool IsSupported => Factory.IsSupported;

        /// <summary>
        /// A new feedback that beeps and vibrates on selection.
        /// </summary>
        public static BarcodeSelectionFeedback DefaultFeedback => new BarcodeSelectionFeedback();

        public BarcodeSelectionFeedback()
        {
            implementation = Factory.Create(this);
        }

        internal BarcodeSelectionFeedback(BarcodeSelectionFeedbackAbstract implementation)
        {
            this.implementation = ArgumentValidation.RequireNotNull(implementation, nameof(implementation));
        }

        /// <summary>
        /// The feedback emitted for a selected code.
        /// </summary>
        public Feedback Selection
        {
            get { return Current.Selection; }
            set { Current.Selection = ArgumentValidation.RequireNotNull(value, nameof(Selection)); }
        }

        internal BarcodeSelectionFeedbackAbstract Current => implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();

        internal static BarcodeSelectionFeedbackFactory Factory { get; set; } = new BarcodeSelectionFeedbackFactory();
        private readonly BarcodeSelectionFeedbackAbstract implementation;
    }
}
