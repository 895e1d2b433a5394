using Evsanix.DataCapture.Barcode.Feedback.Unified.Implementation;
using Evsanix.DataCapture.Core.Additions;

namespace Evsanix.DataCapture.Barcode.Feedback.Unified.Shared
{
    using Feedback = Evsanix.DataCapture.Core.Common.Feedback.Unified.Feedback;

    /// <summary>
    /// Factory for BarcodeCaptureFeedback.
    /// </summary>
    internal class BarcodeCaptureFeedbackFactory
    {
        public virtual bool IsSupported => true;

        public virtual BarcodeCaptureFeedbackAbstract Create(BarcodeCaptureFeedback feedback)
        {
            return new BarcodeCaptureFeedbackImplementation();
        }

        /// <summary>
        /// Wraps the engine's feedback and registers the pair both ways.
        /// </summary>
        public static BarcodeCaptureFeedback Create(Barcode.Feedback.BarcodeCaptureFeedback nativeInstance)
        {
            var instance = new BarcodeCaptureFeedback(new BarcodeCaptureFeedbackImplementation(nativeInstance));
            DependencyRegistry<BarcodeCaptureFeedback>.Add(nativeInstance, instance);
            DependencyRegistry<Barcode.Feedback.BarcodeCaptureFeedback>.Add(instance, nativeInstance);
            return instance;
        }
    }

    /// <summary>
    /// Describes the framework neutral abstract API for <see cref="BarcodeCaptureFeedback"/>.
    /// </summary>
    abstract class BarcodeCaptureFeedbackAbstract
    {
        public abstract Feedback Success { get; set; }
    }
}
