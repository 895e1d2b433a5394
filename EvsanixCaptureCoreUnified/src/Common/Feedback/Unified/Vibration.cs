/*
 * A shared vibration that delegates to a VibrationAbstract. The implementation comes either from
 * VibrationFactory for a vibration type or, through the internal constructor, from an existing
 * implementation. Both constructors are internal, so outside code obtains vibrations through
 * DefaultVibration.
 */
namespace Evsanix.DataCapture.Core.Common.Feedback.Unified
{
    using Evsanix.DataCapture.Core.Additions;
    using Evsanix.DataCapture.Core.Common.Feedback.Unified.Shared;

    /// <summary>
    /// A vibration of a <see cref="Feedback"/>.
    /// </summary>
    public class Vibration
    {
        private readonly VibrationAbstract implementation;

        internal Vibration(VibrationAbstract.Type type)
        {
            implementation = VibrationFactory.Create(this, type);
        }

        internal Vibration(VibrationAbstract implementation)
        {
            this.implementation = ArgumentValidation.RequireNotNull(implementation, nameof(implementation));
        }

        public static bool IsSupported => VibrationFactory.IsSupported;

        /// <summary>
        /// Each access builds a new Vibration with a new factory implementation, so two reads
        /// return distinct objects.
        /// </summary>
        public static Vibration DefaultVibration => new Vibration(VibrationAbstract.Type.Default);

        /// <summary>
        /// Returns the implementation, or throws the exception built by
        /// ArgumentValidation.NotImplementedInReferenceAssembly when none was set.
        /// </summary>
        internal VibrationAbstract Current => implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();
    }
}
