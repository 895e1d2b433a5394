/*
 * Reports the version by reading the engine's static DataCaptureVersion.Version each time the
 * property is accessed.
 */
namespace Evsanix.DataCapture.Core.Capture.Unified.Implementation
{
    using Evsanix.DataCapture.Core.Capture.Unified.Shared;

    /// <summary>
    /// Reports the engine's version.
    /// </summary>
    internal class DataCaptureVersionImplementation : DataCaptureVersionAbstract
    {
        public override string Version => Capture.DataCaptureVersion.Version;
    }
}
