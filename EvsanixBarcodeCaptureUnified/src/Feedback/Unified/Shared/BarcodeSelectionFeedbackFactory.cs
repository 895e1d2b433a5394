/*
 * Creates the platform half of BarcodeSelectionFeedback. The instance Create, which the public
 * constructor calls through Factory, makes a default implementation. The static Create wraps an
 * existing engine feedback and registers the two objects against each other.
 */
using Evsanix.DataCapture.Barcode.Selection.Feedback.Unified.Implementation;
using Evsanix.DataCapture.Core.Additions;

namespace Evsanix.DataCapture.Barcode.Selection.Feedback.Unified.Shared
{
    /// <summary>
    /// Factory for BarcodeSelectionFeedback.
    /// </summary>
    internal class BarcodeSelectionFeedbackFactory
    {
        public virtual bool IsSupported => true;

        public virtual BarcodeSelectionFeedbackAbstract Create(BarcodeSelectionFeedback feedback)
        {
            // The feedback argument is not used, and each call returns a new implementation.
            return new BarcodeSelectionFeedbackImplementation();
        }

        /// <summary>
        /// Wraps the engine's feedback and registers the pair both ways.
        /// </summary>
        public static BarcodeSelectionFeedback Create(Barcode.Selection.Feedback.BarcodeSelectionFeedback nativeInstance)
        {
            var instance = new BarcodeSelectionFeedback(new BarcodeSelectionFeedbackImplementation(nativeInstance));
            // Add overwrites, so wrapping the same engine feedback twice leaves it mapped to the
            // newer instance.
            DependencyRegistry<BarcodeSelectionFeedback>.Add(nativeInstance, instance);
            DependencyRegistry<Barcode.Selection.Feedback.BarcodeSelectionFeedback>.Add(instance, nativeInstance);
            return instance;
        }
    }
}
