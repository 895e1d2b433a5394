/*
 * Adapts a platform barcode selection feedback to the unified abstract type, holding the platform
 * object and translating its Selection feedback through DependencyRegistry.
 */
using Evsanix.DataCapture.Barcode.Selection.Feedback.Unified.Shared;
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Barcode.Selection.Feedback;
using Evsanix.DataCapture.Core.Common.Feedback.Unified;
using Evsanix.DataCapture.Core.Common.Feedback.Unified.Shared;

namespace Evsanix.DataCapture.Barcode.Selection.Feedback.Unified.Implementation
{
    using Feedback = Evsanix.DataCapture.Core.Common.Feedback.Unified.Feedback;

    class BarcodeSelectionFeedbackImplementation : BarcodeSelectionFeedbackAbstract
    {
        public Barcode.Selection.Feedback.BarcodeSelectionFeedback PlatformImpl { get; private set; }

        /// <summary>
        /// With no argument, the platform DefaultFeedback is wrapped.
        /// </summary>
        public BarcodeSelectionFeedbackImplementation()
            : this(Barcode.Selection.Feedback.BarcodeSelectionFeedback.DefaultFeedback)
        { }

        public BarcodeSelectionFeedbackImplementation(Barcode.Selection.Feedback.BarcodeSelectionFeedback nativeInstance)
        {
            PlatformImpl = ArgumentValidation.RequireNotNull(nativeInstance, nameof(nativeInstance));
        }

        public override Feedback Selection
        {
            get
            {
                // When no unified feedback is registered for the platform feedback, such as a
                // platform default that was never set through this wrapper, FeedbackFactory builds
                // one from it.
                if (!DependencyRegistry<Feedback>.TryGet(PlatformImpl.Selection, out Feedback feedback))
                {
                    feedback = FeedbackFactory.Create(PlatformImpl.Selection);
                }
                return feedback;
            }
            set
            {
                // The unified value is first mapped to its platform feedback, then registered from
                // platform to unified so that the getter later returns this same object.
                PlatformImpl.Selection = DependencyRegistry<Core.Common.Feedback.Feedback>.Get(value);
                DependencyRegistry<Feedback>.Add(PlatformImpl.Selection, value);
            }
        }
    }
}
