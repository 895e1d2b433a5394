/*
 * Backs the unified CameraSettings with a platform Source.CameraSettings. Enum-valued properties
 * are converted with FromNative and ToNative, while numbers, flags and named properties pass
 * straight through. One constructor creates fresh platform settings and registers them as the key
 * for the unified settings object; the other wraps an existing platform instance without
 * registering it.
 */
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Core.Capture.Unified.Implementation;
using Evsanix.DataCapture.Core.Source.Unified.Shared;

namespace Evsanix.DataCapture.Core.Source.Unified.Implementation
{
    internal class CameraSettingsImplementation : CameraSettingsAbstract
    {
        public Source.CameraSettings PlatformImpl { get; private set; }

        /// <summary>
        /// The registry entry lets code that holds only the platform settings find the unified
        /// wrapper passed in here.
        /// </summary>
        public CameraSettingsImplementation(Source.Unified.CameraSettings settings)
        {
            PlatformImpl = new Source.CameraSettings();
            DependencyRegistry<Source.Unified.CameraSettings>.Add(PlatformImpl, settings);
        }

        /// <summary>
        /// Rejects null, so PlatformImpl is set to a non-null value in both construction paths.
        /// </summary>
        public CameraSettingsImplementation(Source.CameraSettings nativeInstance)
        {
            PlatformImpl = ArgumentValidation.RequireNotNull(nativeInstance, nameof(nativeInstance));
        }

        public override VideoResolution PreferredResolution
        {
            get => PlatformImpl.PreferredResolution.FromNative();
            set => PlatformImpl.PreferredResolution = value.ToNative();
        }

        public override float ZoomFactor
        {
            get => (float)PlatformImpl.ZoomFactor;
            set => PlatformImpl.ZoomFactor = value;
        }

        public override bool ShouldPreferSmoothAutoFocus
        {
            get => PlatformImpl.ShouldPreferSmoothAutoFocus;
            set => PlatformImpl.ShouldPreferSmoothAutoFocus = value;
        }

        public override FocusRange FocusRange
        {
            // Always reports Full, whatever was last assigned.
            get => FocusRange.Full;
            set
            {
                // Focus range is not present on Android.
                // Noop.
            }
        }

        public override FocusGestureStrategy FocusGestureStrategy
        {
            get => PlatformImpl.FocusGestureStrategy.FromNative();
            set => PlatformImpl.FocusGestureStrategy = value.ToNative();
        }

        public override float ZoomGestureZoomFactor
        { 
            get => (float)PlatformImpl.ZoomGestureZoomFactor;
            set => PlatformImpl.ZoomGestureZoomFactor = value;
        }

        /// <summary>
        /// Named properties go to the platform settings without conversion; the unified wrapper has
        /// already rejected a null name.
        /// </summary>
        public override object GetProperty(string name)
        {
            return PlatformImpl.GetProperty(name);
        }

        public override T GetProperty<T>(string name)
        {
            return PlatformImpl.GetProperty<T>(name);
        }

        public override void SetProperty(string name, object value)
        {
            PlatformImpl.SetProperty(name, value);
        }

        public override bool TryGetProperty<T>(string name, out T result)
        {
            return PlatformImpl.TryGetProperty(name, out result);
        }
    }
}
