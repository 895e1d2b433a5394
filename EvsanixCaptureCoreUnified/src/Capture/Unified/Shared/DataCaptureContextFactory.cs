/*
 * Offers two creation paths. One builds the implementation behind an existing shared context from
 * a license key. The other builds a new shared context from a builder, leaving it to the
 * DataCaptureContext constructor to turn the builder into its implementation.
 */
namespace Evsanix.DataCapture.Core.Capture.Unified.Shared
{
    using Evsanix.DataCapture.Core.Capture.Unified.Implementation;

    /// <summary>
    /// Factory for DataCaptureContext.
    /// </summary>
    internal class DataCaptureContextFactory
    {
        public virtual bool IsSupported => true;

        public virtual DataCaptureContextAbstract Create(DataCaptureContext context, string licenseKey)
        {
            return new DataCaptureContextImplementation(context, licenseKey);
        }

        public virtual DataCaptureContext Create(DataCaptureContextBuilderAbstract builder)
        {
            return new DataCaptureContext(builder);
        }
    }
}
