/*
 * Creates the shared context builder's implementation from a license key, always as a
 * DataCaptureContextBuilderImplementation. Every member is virtual, so a derived factory can
 * report different support or supply a different builder.
 */
namespace Evsanix.DataCapture.Core.Capture.Unified.Shared
{
    using Evsanix.DataCapture.Core.Capture.Unified.Implementation;

    /// <summary>
    /// Factory for DataCaptureContextBuilder.
    /// </summary>
    internal class DataCaptureContextBuilderFactory
    {
        public virtual bool IsSupported => true;

        public virtual DataCaptureContextBuilderAbstract Create(string licenseKey)
        {
            return new DataCaptureContextBuilderImplementation(licenseKey);
        }
    }
}
