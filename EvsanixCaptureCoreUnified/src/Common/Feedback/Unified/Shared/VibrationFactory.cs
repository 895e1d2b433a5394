/*
 * Picks a vibration implementation by VibrationAbstract.Type. Only the default delegate has an
 * initializer; the SelectionHaptic and SuccessHaptic delegates are static readonly fields without
 * one, so they hold null and the null-conditional invoke makes Create return null for those two
 * types. The overload taking a native vibration always wraps it in DefaultVibrationImplementation
 * and adds the pair to both registries.
 */
namespace Evsanix.DataCapture.Core.Common.Feedback.Unified.Shared
{
    using Evsanix.DataCapture.Core.Additions;
    using Evsanix.DataCapture.Core.Common.Feedback.Unified.Implementation;
    using System;

    /// <summary>
    /// Factory for VibrationAbstract.
    /// </summary>
    internal class VibrationFactory
    {
        private static readonly Func<Vibration, VibrationAbstract> creator_default =
            (vibration) => new DefaultVibrationImplementation(vibration);

        private static readonly Func<Vibration, VibrationAbstract> creator_selectionhaptic;

        private static readonly Func<Vibration, VibrationAbstract> creator_successhaptic;

        public static bool IsSupported
        {
            // Only the default delegate is checked.
            get { return creator_default != null; }
        }

        public static VibrationAbstract Create(Vibration vibration, VibrationAbstract.Type type)
        {
            switch (type)
            {
                case VibrationAbstract.Type.Default:
                    return creator_default?.Invoke(vibration);
                case VibrationAbstract.Type.SelectionHaptic:
                    return creator_selectionhaptic?.Invoke(vibration);
                case VibrationAbstract.Type.SuccessHaptic:
                    return creator_successhaptic?.Invoke(vibration);
                default:
                    // Reached by values outside the three named members, such as
                    // (VibrationAbstract.Type)7 cast from an int.
                    throw new NotSupportedException("Unrecognized vibration type");
            }
        }

        public static Vibration Create(Evsanix.DataCapture.Core.Common.Feedback.Vibration nativeInstance)
        {
            // A null native instance throws here, before any registry entry is added.
            var instance = new Vibration(new DefaultVibrationImplementation(ArgumentValidation.RequireNotNull<Evsanix.DataCapture.Core.Common.Feedback.Vibration>(nativeInstance, nameof(nativeInstance))));
            DependencyRegistry<Vibration>.Add(nativeInstance, instance);
            DependencyRegistry<Evsanix.DataCapture.Core.Common.Feedback.Vibration>.Add(instance, nativeInstance);
            return instance;
        }
    }
}
