namespace Evsanix.DataCapture.Core.Common.Feedback.Unified.Implementation
{
    using Evsanix.DataCapture.Core.Additions;
    using Evsanix.DataCapture.Core.Common.Feedback.Unified.Shared;

    /// <summary>
    /// Wraps the engine's sound. A sound made here is registered against its engine sound, so a
    /// feedback hands the same object back.
    /// </summary>
    internal class SoundImplementation : SoundAbstract
    {
        public Evsanix.DataCapture.Core.Common.Feedback.Sound PlatformImpl { get; private set; }

        public SoundImplementation(Sound sound)
        {
            PlatformImpl = new Evsanix.DataCapture.Core.Common.Feedback.Sound();
            DependencyRegistry<Sound>.Add(PlatformImpl, sound);
        }

        public SoundImplementation(Sound sound, string source)
        {
            PlatformImpl = new Evsanix.DataCapture.Core.Common.Feedback.Sound(source);
            DependencyRegistry<Sound>.Add(PlatformImpl, sound);
        }

        public SoundImplementation(Evsanix.DataCapture.Core.Common.Feedback.Sound nativeInstance)
        {
            PlatformImpl = ArgumentValidation.RequireNotNull(nativeInstance, nameof(nativeInstance));
        }
    }
}
