/*
 * Creates feedback implementations and wraps native feedback objects. Two static delegates build a
 * FeedbackImplementation, either from a feedback alone or from a vibration, a sound and a
 * feedback, and the instance Create overloads route through them. The static Create wraps a native
 * feedback and adds the pair to both DependencyRegistry types, one entry in each direction.
 */
namespace Evsanix.DataCapture.Core.Common.Feedback.Unified.Shared
{
    using Evsanix.DataCapture.Core.Additions;
    using Evsanix.DataCapture.Core.Common.Feedback.Unified.Implementation;
    using System;

    /// <summary>
    /// Factory for FeedbackAbstract.
    /// </summary>
    public class FeedbackFactory
    {
        private static readonly Func<Feedback, FeedbackAbstract> creator =
            (feedback) => new FeedbackImplementation(feedback);

        private static readonly Func<Vibration, Sound, Feedback, FeedbackAbstract> creator_with_vibration_and_sound =
            (vibration, sound, feedback) => new FeedbackImplementation(vibration?.Current, sound?.Current, feedback);

        public virtual bool IsSupported
        {
            // Both delegates are assigned in their initializers, so this returns true unless a
            // subclass overrides it.
            get { return creator != null && creator_with_vibration_and_sound != null; }
        }

        internal virtual FeedbackAbstract Create(Feedback feedback)
        {
            return creator?.Invoke(feedback);
        }

        internal virtual FeedbackAbstract Create(Vibration vibration, Sound sound, Feedback feedback)
        {
            return creator_with_vibration_and_sound?.Invoke(vibration, sound, feedback);
        }

        public static Feedback Create(Evsanix.DataCapture.Core.Common.Feedback.Feedback nativeInstance)
        {
            // A null native instance throws here, before either registry entry is added.
            var instance = new Feedback(new FeedbackImplementation(ArgumentValidation.RequireNotNull<Evsanix.DataCapture.Core.Common.Feedback.Feedback>(nativeInstance, nameof(nativeInstance))));
            DependencyRegistry<Feedback>.Add(nativeInstance, instance);
            DependencyRegistry<Evsanix.DataCapture.Core.Common.Feedback.Feedback>.Add(instance, nativeInstance);
            return instance;
        }
    }
}
