/*
 * Vibration implementation for the SuccessHaptic kind; the PlatformImpl setter is private, so only
 * this class can assign it.
 */
namespace Evsanix.DataCapture.Core.Common.Feedback.Unified.Implementation
{
    using Evsanix.DataCapture.Core.Common.Feedback.Unified.Shared;

    /// <summary>
    /// Implementation for SuccessHaptic vibration.
    /// </summary>
    internal class SuccessHapticVibrationImplementation : VibrationAbstract
    {
        public Evsanix.DataCapture.Core.Common.Feedback.Vibration PlatformImpl { get; private set; }

        public SuccessHapticVibrationImplementation(Vibration vibration)
        {
        }
    }
}
