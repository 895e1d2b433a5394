namespace Evsanix.DataCapture.Core.Capture.Unified.Shared
{
    /// <summary>
    /// Describes the framework neutral abstract API for <see cref="DataCaptureContextBuilder"/>.
    /// </summary>
    internal abstract class DataCaptureContextBuilderAbstract
    {
        public abstract DataCaptureContextBuilderAbstract DeviceName(string deviceName);

        public abstract DataCaptureContextBuilderAbstract ExternalId(string externalId);

        public abstract DataCaptureContextBuilderAbstract Settings(DataCaptureContextSettings settings);

        /// <summary>
        /// Builds the implementation of <paramref name="context"/> from what was given so far.
        /// </summary>
        public abstract DataCaptureContextAbstract Build(DataCaptureContext context);
    }
}
