namespace Evsanix.DataCapture.Core.Capture.Unified.Shared
{
    /// <summary>
    /// Describes the framework neutral abstract API for <see cref="DataCaptureVersion"/>.
    /// </summary>
    internal abstract class DataCaptureVersionAbstract
    {
        public abstract string Version { get; }
    }
}
