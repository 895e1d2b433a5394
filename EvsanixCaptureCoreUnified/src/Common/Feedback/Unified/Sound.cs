namespace Evsanix.DataCapture.Core.Common.Feedback.Unified
{
    using Evsanix.DataCapture.Core.Additions;
    using Evsanix.DataCapture.Core.Common.Feedback.Unified.Shared;

    /// <summary>
    /// A sound of a <see cref="Feedback"/>.
    /// </summary>
    public class Sound
    {
        private readonly SoundAbstract implementation;

        /// <summary>
        /// The default sound.
        /// </summary>
        public Sound()
        {
            implementation = SoundFactory.Create(this);
        }

        /// <summary>
        /// A sound played from the given resource.
        /// </summary>
        public Sound(string source)
        {
            implementation = SoundFactory.Create(this, source);
        }

        internal Sound(SoundAbstract implementation)
        {
            this.implementation = ArgumentValidation.RequireNotNull(implementation, nameof(implementation));
        }

        public static bool IsSupported => SoundFactory.IsSupported;

        internal SoundAbstract Current => implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();
    }
}
