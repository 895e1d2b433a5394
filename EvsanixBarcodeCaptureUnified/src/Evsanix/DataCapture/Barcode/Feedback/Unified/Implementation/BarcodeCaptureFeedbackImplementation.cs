/*
 * Adapts the engine's barcode capture feedback to the shared feedback API and keeps the engine
 * object in PlatformImpl. Success is translated through DependencyRegistry in both directions. The
 * setter maps the shared Feedback to its engine counterpart and records the reverse pairing. The
 * getter uses that pairing to return the same shared object.
 */
using Evsanix.DataCapture.Barcode.Feedback.Unified.Shared;
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Core.Common.Feedback.Unified.Shared;

namespace Evsanix.DataCapture.Barcode.Feedback.Unified.Implementation
{
    using Feedback = Evsanix.DataCapture.Core.Common.Feedback.Unified.Feedback;

    /// <summary>
    /// Wraps the engine's barcode capture feedback; its success feedback is read and replaced
    /// through the unified Feedback type.
    /// </summary>
    class BarcodeCaptureFeedbackImplementation : BarcodeCaptureFeedbackAbstract
    {
        public Barcode.Feedback.BarcodeCaptureFeedback PlatformImpl { get; private set; }

        public BarcodeCaptureFeedbackImplementation()
            : this(Barcode.Feedback.BarcodeCaptureFeedback.DefaultFeedback)
        { }

        public BarcodeCaptureFeedbackImplementation(Barcode.Feedback.BarcodeCaptureFeedback nativeInstance)
        {
            PlatformImpl = ArgumentValidation.RequireNotNull(nativeInstance, nameof(nativeInstance));
        }

        public override Feedback Success
        {
            // An engine feedback that has no registered shared counterpart is wrapped through
            // FeedbackFactory instead.
            get => DependencyRegistry<Feedback>.Get(PlatformImpl.Success) ?? FeedbackFactory.Create(PlatformImpl.Success);
            set
            {
                PlatformImpl.Success = DependencyRegistry<Core.Common.Feedback.Feedback>.Get(value);
                // This is registered after the assignment because the key is the engine feedback
                // that was just stored.
                DependencyRegistry<Feedback>.Add(PlatformImpl.Success, value);
            }
        }
    }
}
