/*
 * Creates sound implementations and wraps native sound objects. One static delegate builds a
 * SoundImplementation from a sound, the other also takes a source string. The first two Create
 * overloads differ from the third only in which Sound type they take, so the argument's static
 * type decides whether the caller gets a bare abstract implementation or a registered wrapper. The
 * registering overload records the pair in both DependencyRegistry types.
 */
namespace Evsanix.DataCapture.Core.Common.Feedback.Unified.Shared
{
    using Evsanix.DataCapture.Core.Additions;
    using Evsanix.DataCapture.Core.Common.Feedback.Unified.Implementation;
    using System;

    /// <summary>
    /// Factory for SoundAbstract.
    /// </summary>
    internal class SoundFactory
    {
        private static readonly Func<Sound, SoundAbstract> creator =
            (sound) => new SoundImplementation(sound);

        private static readonly Func<Sound, string, SoundAbstract> creator_with_source =
            (sound, source) => new SoundImplementation(sound, source);

        public static bool IsSupported
        {
            // Only creator is checked, so this value says nothing about creator_with_source.
            get { return creator != null; }
        }

        public static SoundAbstract Create(Sound sound)
        {
            return creator?.Invoke(sound);
        }

        public static SoundAbstract Create(Sound sound, string source)
        {
            return creator_with_source?.Invoke(sound, source);
        }

        public static Sound Create(Evsanix.DataCapture.Core.Common.Feedback.Sound nativeInstance)
        {
            // A null native instance throws before anything is registered, so the registries never
            // hold a half-built pair.
            var instance = new Sound(new SoundImplementation(ArgumentValidation.RequireNotNull<Evsanix.DataCapture.Core.Common.Feedback.Sound>(nativeInstance, nameof(nativeInstance))));
            DependencyRegistry<Sound>.Add(nativeInstance, instance);
            DependencyRegistry<Evsanix.DataCapture.Core.Common.Feedback.Sound>.Add(instance, nativeInstance);
            return instance;
        }
    }
}
