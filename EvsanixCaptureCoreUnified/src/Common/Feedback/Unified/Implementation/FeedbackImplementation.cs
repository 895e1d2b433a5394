/*
 * Wraps an engine feedback for the shared Feedback. Constructors that create the engine feedback,
 * empty or from a vibration and sound, register the pair in DependencyRegistry in both directions.
 * The constructor that takes an existing engine instance only wraps it and registers nothing. The
 * Sound and Vibration getters map engine objects back to shared ones through the registry and fall
 * back to the factories.
 */
namespace Evsanix.DataCapture.Core.Common.Feedback.Unified.Implementation
{
    using Evsanix.DataCapture.Core.Additions;
    using Evsanix.DataCapture.Core.Common.Feedback.Unified.Shared;

    /// <summary>
    /// Wraps the engine's feedback. A feedback made here is registered both ways, as
    /// <see cref="FeedbackFactory.Create(Evsanix.DataCapture.Core.Common.Feedback.Feedback)"/> does for a wrapped one.
    /// </summary>
    internal class FeedbackImplementation : FeedbackAbstract
    {
        public Evsanix.DataCapture.Core.Common.Feedback.Feedback PlatformImpl { get; private set; }

        public FeedbackImplementation(Feedback feedback)
            : this(new Evsanix.DataCapture.Core.Common.Feedback.Feedback(), feedback)
        {
        }

        public FeedbackImplementation(VibrationAbstract vibration, SoundAbstract sound, Feedback feedback)
            : this(new Evsanix.DataCapture.Core.Common.Feedback.Feedback((vibration as DefaultVibrationImplementation)?.PlatformImpl, (sound as SoundImplementation)?.PlatformImpl), feedback)
        {
        }

        public FeedbackImplementation(Evsanix.DataCapture.Core.Common.Feedback.Feedback nativeInstance)
        {
            PlatformImpl = ArgumentValidation.RequireNotNull(nativeInstance, nameof(nativeInstance));
        }

        private FeedbackImplementation(Evsanix.DataCapture.Core.Common.Feedback.Feedback nativeInstance, Feedback feedback)
            : this(nativeInstance)
        {
            // Both entries are needed: one lets engine-side lookups find this shared feedback, and
            // the other lets shared-side lookups find its engine feedback.
            DependencyRegistry<Feedback>.Add(PlatformImpl, feedback);
            DependencyRegistry<Evsanix.DataCapture.Core.Common.Feedback.Feedback>.Add(feedback, PlatformImpl);
        }

        public override Sound Sound
        {
            get
            {
                var sound = PlatformImpl.Sound;
                // A null engine sound yields null. Otherwise the getter returns the shared sound
                // registered for it, for example one built by SoundImplementation's public
                // constructors, or asks SoundFactory to create one when none was registered.
                return sound == null ? null : DependencyRegistry<Sound>.Get(sound) ?? SoundFactory.Create(sound);
            }
        }

        public override Vibration Vibration
        {
            get
            {
                var vibration = PlatformImpl.Vibration;
                // Same lookup as Sound. A registered shared vibration is returned as is, and an
                // unregistered engine vibration goes to VibrationFactory.
                return vibration == null ? null : DependencyRegistry<Vibration>.Get(vibration) ?? VibrationFactory.Create(vibration);
            }
        }

        public override void Emit() => PlatformImpl.Emit();

        public override void Release() => PlatformImpl.Release();
    }
}
