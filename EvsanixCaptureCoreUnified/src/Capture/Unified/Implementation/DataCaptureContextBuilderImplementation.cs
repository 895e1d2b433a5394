/*
 * Adapts the engine's context builder to the shared builder API. The constructor gets an engine
 * builder for the licence key, and each setter forwards its value to it and returns this object
 * for chaining. Build asks the engine builder for a context and wraps it for the shared owner.
 */
namespace Evsanix.DataCapture.Core.Capture.Unified.Implementation
{
    using Evsanix.DataCapture.Core.Capture.Unified.Shared;

    /// <summary>
    /// Collects the builder's values on the engine's builder; each step returns this same object.
    /// </summary>
    internal class DataCaptureContextBuilderImplementation : DataCaptureContextBuilderAbstract
    {
        public Capture.DataCaptureContextBuilder PlatformImpl { get; private set; }

        public DataCaptureContextBuilderImplementation(string licenseKey)
        {
            PlatformImpl = Capture.DataCaptureContext.Builder(licenseKey);
        }

        public override DataCaptureContextBuilderAbstract DeviceName(string deviceName)
        {
            PlatformImpl.DeviceName(deviceName);
            return this;
        }

        public override DataCaptureContextBuilderAbstract ExternalId(string externalId)
        {
            PlatformImpl.ExternalId(externalId);
            return this;
        }

        public override DataCaptureContextBuilderAbstract Settings(DataCaptureContextSettings settings)
        {
            // settings must not be null, since its Current is read; a Current that is not a
            // DataCaptureContextSettingsImplementation reaches the engine as null.
            PlatformImpl.Settings((settings.Current as DataCaptureContextSettingsImplementation)?.PlatformImpl);
            return this;
        }

        public override DataCaptureContextAbstract Build(DataCaptureContext context)
        {
            // The wrapping constructor registers the new engine context against context.
            return new DataCaptureContextImplementation(context, PlatformImpl.Build());
        }
    }
}
