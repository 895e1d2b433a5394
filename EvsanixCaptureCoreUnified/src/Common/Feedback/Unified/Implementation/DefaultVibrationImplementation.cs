/*
 * Backs a shared vibration with an engine vibration, either the engine's default one or a given
 * engine instance. FeedbackImplementation reads PlatformImpl only from this type when it builds an
 * engine feedback.
 */
namespace Evsanix.DataCapture.Core.Common.Feedback.Unified.Implementation
{
    using Evsanix.DataCapture.Core.Additions;
    using Evsanix.DataCapture.Core.Common.Feedback.Unified.Shared;

    /// <summary>
    /// Implementation for the default vibration, backed by the engine's.
    /// </summary>
    internal class DefaultVibrationImplementation : VibrationAbstract
    {
        public Evsanix.DataCapture.Core.Common.Feedback.Vibration PlatformImpl { get; private set; }

        public DefaultVibrationImplementation(Vibration vibration)
        {
            // Whatever shared vibration is passed, the engine's DefaultVibration becomes the
            // backing instance.
            PlatformImpl = Evsanix.DataCapture.Core.Common.Feedback.Vibration.DefaultVibration;
        }

        public DefaultVibrationImplementation(Evsanix.DataCapture.Core.Common.Feedback.Vibration nativeInstance)
        {
            PlatformImpl = ArgumentValidation.RequireNotNull(nativeInstance, nameof(nativeInstance));
        }
    }
}
