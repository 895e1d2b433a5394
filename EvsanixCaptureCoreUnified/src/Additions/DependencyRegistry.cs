namespace Evsanix.DataCapture.Core.Additions
{
    using System.Collections.Generic;

    /// <summary>
    /// Maps objects of one side (engine objects, listeners, handlers) to their counterparts of type
    /// <typeparamref name="T"/>. Keys are compared with Equals, so an event handler made again
    /// from the same method finds the entry of the first.
    /// </summary>
    internal static class DependencyRegistry<T> where T : class
    {
        private static readonly Dictionary<object, T> Entries = new Dictionary<object, T>();

        /// <summary>
        /// Adds or replaces the counterpart of <paramref name="key"/>.
        /// </summary>
        public static void Add(object key, T value)
        {
            lock (Entries)
            {
                Entries[key] = value;
            }
        }

        /// <summary>
        /// The counterpart of <paramref name="key"/>, or null where none is registered.
        /// </summary>
        public static T Get(object key)
        {
            TryGet(key, out T value);
            return value;
        }

        public static bool TryGet(object key, out T value)
        {
            lock (Entries)
            {
                value = null;
                return key != null && Entries.TryGetValue(key, out value);
            }
        }
    }
}
