/*
 * The camera settings API pairs typed options, such as resolution, zoom and focus, with name-keyed
 * property access in the same shape as the context settings.
 */
namespace Evsanix.DataCapture.Core.Source.Unified.Shared
{
    /// <summary>
    /// Describes the framework neutral abstract API for <see cref="CameraSettings"/>.
    /// </summary>
    internal abstract class CameraSettingsAbstract
    {
        public abstract VideoResolution PreferredResolution { get; set; }

        public abstract float ZoomFactor { get; set; }

        public abstract bool ShouldPreferSmoothAutoFocus { get; set; }

        public abstract FocusRange FocusRange { get; set; }

        public abstract FocusGestureStrategy FocusGestureStrategy { get; set; }

        public abstract float ZoomGestureZoomFactor { get; set; }

        public abstract object GetProperty(string name);

        public abstract T GetProperty<T>(string name);

        public abstract void SetProperty(string name, object value);

        /// <summary>
        /// Returns a success flag with the value in result, which lets a caller probe a name
        /// without GetProperty&lt;T&gt;.
        /// </summary>
        public abstract bool TryGetProperty<T>(string name, out T result);
    }
}
