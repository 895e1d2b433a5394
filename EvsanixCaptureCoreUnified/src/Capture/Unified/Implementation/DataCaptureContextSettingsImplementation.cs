/*
 * Adapts the shared context settings to the engine's context settings. Every property read and
 * write is forwarded by name to one engine settings object, created together with this instance.
 */
namespace Evsanix.DataCapture.Core.Capture.Unified.Implementation
{
    using Evsanix.DataCapture.Core.Capture.Unified.Shared;

    /// <summary>
    /// Shared settings backed by the engine's context settings.
    /// </summary>
    internal class DataCaptureContextSettingsImplementation : DataCaptureContextSettingsAbstract
    {
        /// <summary>
        /// Created eagerly, and the private setter is never used here, so all reads and writes in
        /// this instance reach the same engine object.
        /// </summary>
        public Capture.DataCaptureContextSettings PlatformImpl { get; private set; } = new Capture.DataCaptureContextSettings();

        public override object GetProperty(string name) => PlatformImpl.GetProperty(name);

        public override void SetProperty(string name, object value) => PlatformImpl.SetProperty(name, value);

        public override T GetProperty<T>(string name) => PlatformImpl.GetProperty<T>(name);

        /// <summary>
        /// The engine's out value and success flag are passed through unchanged.
        /// </summary>
        public override bool TryGetProperty<T>(string name, out T result) => PlatformImpl.TryGetProperty(name, out result);
    }
}
