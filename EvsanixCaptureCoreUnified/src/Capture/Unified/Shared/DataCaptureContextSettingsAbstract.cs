namespace Evsanix.DataCapture.Core.Capture.Unified.Shared
{
    /// <summary>
    /// Describes the framework neutral abstract API for <see cref="DataCaptureContextSettings"/>.
    /// </summary>
    internal abstract class DataCaptureContextSettingsAbstract
    {
        public abstract object GetProperty(string name);

        public abstract void SetProperty(string name, object value);

        public abstract T GetProperty<T>(string name);

        public abstract bool TryGetProperty<T>(string name, out T result);
    }
}
