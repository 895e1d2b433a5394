namespace Evsanix.DataCapture.Core.Capture.Unified
{
    using Evsanix.DataCapture.Core.Additions;
    using Evsanix.DataCapture.Core.Capture.Unified.Shared;

    /// <summary>
    /// Provides a convenient way to create a <see cref="DataCaptureContext"/>.
    /// </summary>
    public class DataCaptureContextBuilder
    {
        private DataCaptureContextBuilderAbstract implementation;

        internal DataCaptureContextBuilder(string licenseKey)
        {
            // The license key must not be null. The builder implementation is created at this
            // point.
            this.implementation = Factory.Create(ArgumentValidation.RequireNotNull<string>(licenseKey, nameof(licenseKey)));
        }

        /// <summary>
        /// Returns true if <see cref="DataCaptureContextBuilder"/> is supported on the current platform, false otherwise.
        /// </summary>
        /// <exception cref="System.NotImplementedException">At design time the 'IsSupported' property will thrown a <see cref="System.NotImplementedException"/> exception.</exception>
        public static bool IsSupported => Factory.IsSupported;

        /// <summary>
        /// Optional method to specify a local name.
        /// </summary>
        /// <param name="deviceName">The device name to assign</param>
        public DataCaptureContextBuilder DeviceName(string deviceName)
        {
            // Each step may return a new implementation object, which is why the field is
            // reassigned rather than the returned object being ignored.
            this.implementation = this.Current.DeviceName(ArgumentValidation.RequireNotNull<string>(deviceName, nameof(deviceName)));
            return this;
        }

        /// <summary>
        /// Optional method to specify an external ID.
        /// </summary>
        /// <param name="externalId">The external id to assign</param>
        public DataCaptureContextBuilder ExternalId(string externalId)
        {
            // The field is reassigned so that later steps build on the implementation this call
            // returns.
            this.implementation = this.Current.ExternalId(ArgumentValidation.RequireNotNull<string>(externalId, nameof(externalId)));
            return this;
        }

        /// <summary>
        /// Optional method to specify <see cref="DataCaptureContextSettings"/>.
        /// </summary>
        /// <param name="settings">The specific settings to define use.</param>
        public DataCaptureContextBuilder Settings(DataCaptureContextSettings settings)
        {
            // The field is reassigned so that later steps build on the implementation this call
            // returns.
            this.implementation = this.Current.Settings(ArgumentValidation.RequireNotNull<DataCaptureContextSettings>(settings, nameof(settings)));
            return this;
        }

        /// <summary>
        /// Should be called only after the licenseKey has been specified to create a new instance of <see cref="DataCaptureContext"/>.
        /// </summary>
        public DataCaptureContext Build()
        {
            // The build goes through DataCaptureContext's factory, not the builder's own factory.
            // Calling Build again uses the same accumulated implementation.
            return DataCaptureContext.Factory.Create(this.Current);
        }

        /// <summary>
        /// The framework neutral DataCaptureContextBuilder instance.
        /// Implement the <see cref="DataCaptureContextBuilderAbstract"/> for the respective platform.
        /// </summary>
        internal DataCaptureContextBuilderAbstract Current => this.implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();

        /// <summary>
        /// An internal setter lets the assembly replace the builder factory before builders are
        /// created.
        /// </summary>
        internal static DataCaptureContextBuilderFactory Factory { get; set; } = new DataCaptureContextBuilderFactory();
   }
}
