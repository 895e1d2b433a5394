using Evsanix.DataCapture.Barcode.Feedback.Unified.Shared;
using Evsanix.DataCapture.Core.Additions;

namespace Evsanix.DataCapture.Barcode.Feedback.Unified
{
    using Feedback = Evsanix.DataCapture.Core.Common.Feedback.Unified.Feedback;

    /// <summary>
    /// The feedback a <see cref="Capture.Unified.BarcodeCapture"/> emits when it recognizes a code.
    /// </summary>
    public class BarcodeCaptureFeedback
    {
        public static bool IsSupported => Factory.IsSupported;

        /// <summary>
        /// A new feedback that beeps and vibrates on success.
        /// </summary>
        public static BarcodeCaptureFeedback DefaultFeedback => new BarcodeCaptureFeedback();

        public BarcodeCaptureFeedback()
        {
            implementation = Factory.Create(this);
        }

        internal BarcodeCaptureFeedback(BarcodeCaptureFeedbackAbstract implementation)
        {
            this.implementation = ArgumentValidation.RequireNotNull(implementation, nameof(implementation));
        }

        /// <summary>
        /// The feedback emitted for a recognized code.
        /// </summary>
        public Feedback Success
        {
            get { return Current.Success; }
            set { Current.Success = ArgumentValidation.RequireNotNull(value, nameof(Success)); }
        }

        internal BarcodeCaptureFeedbackAbstract Current => implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();

        internal static BarcodeCaptureFeedbackFactory Factory { get; set; } = new BarcodeCaptureFeedbackFactory();
        private readonly BarcodeCaptureFeedbackAbstract implementation;
    }
}
