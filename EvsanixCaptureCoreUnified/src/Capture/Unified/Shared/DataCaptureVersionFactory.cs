/*
 * Creates the engine-backed version implementation. IsSupported always reports true, and both
 * members can be overridden.
 */
namespace Evsanix.DataCapture.Core.Capture.Unified.Shared
{
    using Evsanix.DataCapture.Core.Capture.Unified.Implementation;

    /// <summary>
    /// Factory for DataCaptureVersion.
    /// </summary>
    internal class DataCaptureVersionFactory
    {
        public virtual bool IsSupported => true;

        public virtual DataCaptureVersionAbstract Create()
        {
            return new DataCaptureVersionImplementation();
        }
    }
}
