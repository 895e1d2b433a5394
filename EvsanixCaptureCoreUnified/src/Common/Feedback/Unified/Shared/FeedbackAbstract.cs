namespace Evsanix.DataCapture.Core.Common.Feedback.Unified.Shared
{
    /// <summary>
    /// Defines represents basic functionality for Feedback.
    /// </summary>
    internal abstract class FeedbackAbstract
    {
        /// <summary>
        /// Call to get the platform sound to pass to parent factory for a consistent DataCaptureContext instance.
        /// </summary>
        public abstract Sound Sound { get; }

        /// <summary>
        /// Call to get the platform vibration to pass to parent factory fora consistent DataCaptureContext instance.
        /// </summary>
        public abstract Vibration Vibration { get; }

        /// <summary>
        /// Call to emit platform feedbacks.
        /// </summary>
        public abstract void Emit();

        /// <summary>
        /// Call to release platform feedbacks.
        /// </summary>
        public abstract void Release();
    }
}
