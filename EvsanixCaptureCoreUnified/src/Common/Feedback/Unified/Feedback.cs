namespace Evsanix.DataCapture.Core.Common.Feedback.Unified
{
    using Evsanix.DataCapture.Core.Additions;
    using Evsanix.DataCapture.Core.Common.Feedback.Unified.Shared;

    /// <summary>
    /// Sensory feedback, a sound and a vibration, that a capture mode emits on a result.
    /// </summary>
    public class Feedback
    {
        private readonly FeedbackAbstract implementation;

        /// <summary>
        /// A feedback with neither sound nor vibration.
        /// </summary>
        public Feedback()
        {
            implementation = Factory.Create(this);
        }

        /// <summary>
        /// A feedback with the given vibration and sound; either may be null.
        /// </summary>
        public Feedback(Vibration vibration, Sound sound)
        {
            implementation = Factory.Create(vibration, sound, this);
        }

        internal Feedback(FeedbackAbstract implementation)
        {
            this.implementation = ArgumentValidation.RequireNotNull(implementation, nameof(implementation));
        }

        public static bool IsSupported => Factory.IsSupported;

        public Sound Sound => Current.Sound;

        public Vibration Vibration => Current.Vibration;

        public void Emit() => Current.Emit();

        public void Release() => Current.Release();

        internal FeedbackAbstract Current => implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();

        internal static FeedbackFactory Factory { get; set; } = new FeedbackFactory();
    }
}
