namespace Evsanix.DataCapture.Core.Capture.Unified
{
    using Evsanix.DataCapture.Core.Additions;
    using Evsanix.DataCapture.Core.Capture.Unified.Shared;
    using System;

    /// <summary>
    /// This class holds information related to features, such as frame rate caps, which span multiple modes.
    /// Settings must be provided at data capture context creation time and cannot be changed later.
    /// </summary>
    public class DataCaptureContextSettings
    {
        private readonly DataCaptureContextSettingsAbstract implementation;

        /// <summary>
        /// Returns <c>true</c> if <see cref="DataCaptureContextSettings"/> is supported on the current platform, <c>false</c> otherwise.
        /// </summary>
        /// <exception cref="System.NotImplementedException">At design time the 'Factory' property will thrown a <see cref="System.NotImplementedException"/> exception.</exception>
        public static bool IsSupported => Factory.IsSupported;

        /// <summary>
        /// Constructs new settings with default values.
        /// </summary>
        public DataCaptureContextSettings()
        {
            // Each settings object gets its own implementation from the factory.
            this.implementation = Factory.Create();
        }

        /// <summary>
        /// This method provides an untyped access to the properties of this settings object. This can also be used to
        /// access platform specific settings that are not part of our sample code. Check the offical documentation to
        /// check out the available properties in our samples
        /// </summary>
        /// <returns>The value for the given key</returns>
        /// <param name="name">The name of the property</param>
        public object GetProperty(string name)
        {
            // Null names are rejected here. Unknown names are handled by the implementation.
            return this.Current.GetProperty(ArgumentValidation.RequireNotNull<string>(name, nameof(name)));
        }

        /// <summary>
        /// This method provides an untyped access to the properties of this settings object. This can also be used to
        /// access platform specific settings that are not part of our sample code. Check the offical documentation to
        /// check out the available properties in our samples.
        /// </summary>
        /// <param name="name">The name of the property.</param>
        /// <param name="value">The new value of the property.</param>
        public void SetProperty(string name, object value)
        {
            // Only the name is checked; value may be null.
            this.Current.SetProperty(ArgumentValidation.RequireNotNull<string>(name, nameof(name)), value);
        }

        /// <summary>
        /// This method provides a generic access to the properties of this settings object. This can also be used to
        /// access platform specific settings that are not part of our sample code. Check the offical documentation to
        /// check out the available properties in our samples.
        /// </summary>
        /// <returns>The value of the property.</returns>
        /// <param name="name">The name of the property.</param>
        /// <typeparam name="T">Type of the property to retrieve.</typeparam>
        /// <exception cref="ArgumentException">If name is null or not a valid property name</exception>
        /// <exception cref="InvalidCastException">If a property with the given name exists, but is not of the specified type</exception>
        public T GetProperty<T>(string name)
        {
            // Null names are rejected here. Type mismatches surface as the exceptions documented
            // above.
            return this.Current.GetProperty<T>(ArgumentValidation.RequireNotNull<string>(name, nameof(name)));
        }

        /// <summary>
        /// This method provides a generic access to the properties of this settings object. This can also be used to
        /// access platform specific settings that are not part of our sample code. Check the offical documentation to
        /// check out the available properties in our samples.
        /// </summary>
        /// <returns><c>true</c> If the given name points to a property. <c>false</c> otherwise.</returns>
        /// <param name="name">The name of the property to retrieve.</param>
        /// <param name="result">The value of the property, if successful. Otherwise unchanged.</param>
        /// <typeparam name="T">Type of the property to retrieve.</typeparam>
        public bool TryGetProperty<T>(string name, out T result)
        {
            // A null name throws rather than returning false.
            return this.Current.TryGetProperty(ArgumentValidation.RequireNotNull<string>(name, nameof(name)), out result);
        }

        /// <summary>
        /// The framework neutral DataCaptureContextSettings instance.
        /// Implement the <see cref="DataCaptureContextSettingsAbstract"/> for the respective platform.
        /// </summary>
        internal DataCaptureContextSettingsAbstract Current => this.implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();
        /// <summary>
        /// An internal setter lets the assembly replace the factory; the constructor reads it on
        /// every new instance.
        /// </summary>
        internal static DataCaptureContextSettingsFactory Factory { get; set; } = new DataCaptureContextSettingsFactory();
    }
}
