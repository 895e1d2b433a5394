// Stand-in for the capture engine's settings objects: a named property store with typed reads.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Evsanix.DataCapture.Core.Common
{
    /// <summary>
    /// Untyped properties of an engine settings object. An unknown name is refused; a typed read
    /// converts the stored value where it can.
    /// </summary>
    public abstract class PropertyBag
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public void SetProperty(string name, object value) => properties[name] = value;

        public object GetProperty(string name)
        {
            return properties.TryGetValue(name, out var value) ? value : throw new ArgumentException($"Unknown property '{name}'.", nameof(name));
        }

        public T GetProperty<T>(string name)
        {
            var value = GetProperty(name);
            return value is T typed ? typed : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        public bool TryGetProperty<T>(string name, out T result)
        {
            try
            {
                result = GetProperty<T>(name);
                return true;
            }
            catch (Exception e) when (e is ArgumentException || e is InvalidCastException || e is FormatException || e is OverflowException)
            {
                result = default;
                return false;
            }
        }
    }
}
