/*
 * Base type for vibration implementations; its nested Type enum is the selector VibrationFactory
 * switches on.
 */
namespace Evsanix.DataCapture.Core.Common.Feedback.Unified.Shared
{
    /// <summary>
    /// Vibration abstract definition.
    /// </summary>
    abstract class VibrationAbstract
    {
        internal enum Type
        {
            Default,
            SelectionHaptic,
            SuccessHaptic,
        }
    }
}
