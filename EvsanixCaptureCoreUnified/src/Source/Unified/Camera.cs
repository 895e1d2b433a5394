/*
 * Exposes a platform-independent camera and its settings by forwarding every call to an
 * implementation object that a swappable factory creates in each constructor. Camera's static
 * getters first check the factory's support flag. They then construct a Camera, whose constructor
 * asks the factory for a CameraAbstract and passes itself so the implementation can map platform
 * callbacks back to it. Every instance member goes through Current, which throws when no
 * implementation exists. CameraSettings follows the same pattern with its own factory, and the
 * three event-argument classes carry the translated data raised by the camera's events.
 */
using System;
using System.Threading.Tasks;
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Core.Capture.Unified.Implementation;
using Evsanix.DataCapture.Core.Data.Unified;
using Evsanix.DataCapture.Core.Source.Unified.Implementation;
using Evsanix.DataCapture.Core.Source.Unified.Shared;

namespace Evsanix.DataCapture.Core.Source.Unified
{
    public class Camera : IFrameSource
    {
        /// <summary>
        /// Settable so a different factory can supply the implementation. The constructors and
        /// IsSupported read it, so replacing it affects cameras created afterwards, while existing
        /// cameras keep the implementation they already hold.
        /// </summary>
        internal static CameraFactory Factory { get; set; } = new CameraFactory();

        /// <summary>
        /// Set once in the constructor and may be null when the factory produced nothing; the
        /// static getters use that null to return null instead of a Camera.
        /// </summary>
        private readonly CameraAbstract implementation;

        /// <summary>
        /// Passes this to the factory so the created implementation can associate platform objects
        /// with this wrapper.
        /// </summary>
        internal Camera()
        {
            implementation = Factory.Create(this);
        }

        internal Camera(CameraSettings settings)
        {
            implementation = Factory.Create(this, settings);
        }

        internal Camera(CameraPosition position)
        {
            implementation = Factory.Create(this, position);
        }

        public static bool IsSupported => Factory.IsSupported;

        public FrameSourceState DesiredState => Current.DesiredState;

        public FrameSourceState CurrentState => Current.CurrentState;

        public CameraPosition Position => Current.Position;

        public void AddListener(IFrameSourceListener listener) => Current.AddListener(listener);

        public void RemoveListener(IFrameSourceListener listener) => Current.RemoveListener(listener);

        public Task<bool> SwitchToDesiredStateAsync(FrameSourceState state) => Current.SwitchToDesiredStateAsync(state);

        /// <summary>
        /// Throws before constructing anything when the factory reports no support; otherwise
        /// returns null rather than a Camera whose members would all throw through Current.
        /// </summary>
        public static Camera GetDefaultCamera()
        {
            if (!IsSupported)
            {
                throw ArgumentValidation.NotImplementedInReferenceAssembly();
            }

            var camera = new Camera();
            return camera.implementation == null ? null : camera;
        }

        /// <summary>
        /// Same checks as the parameterless getter; the settings are only handed to the factory,
        /// which decides whether and how to apply them.
        /// </summary>
        public static Camera GetDefaultCamera(CameraSettings settings)
        {
            if (!IsSupported)
            {
                throw ArgumentValidation.NotImplementedInReferenceAssembly();
            }

            var camera = new Camera(settings);
            return camera.implementation == null ? null : camera;
        }

        /// <summary>
        /// Same pattern as the default getters, with the camera selected by position.
        /// </summary>
        public static Camera GetCamera(CameraPosition position)
        {
            if (!IsSupported)
            {
                throw ArgumentValidation.NotImplementedInReferenceAssembly();
            }

            var camera = new Camera(position);
            return camera.implementation == null ? null : camera;
        }

        public Task ApplySettingsAsync(CameraSettings settings)
        {
            // Null settings are rejected here before reaching the implementation.
            return Current.ApplySettingsAsync(ArgumentValidation.RequireNotNull(settings, nameof(settings)));
        }

        public bool TorchAvailable => Current.TorchAvailable;

        /// <summary>
        /// Reads and writes both go to the implementation and nothing is stored in this wrapper, so
        /// the getter reports whatever the implementation holds.
        /// </summary>
        public TorchState DesiredTorchState
        {
            get => Current.DesiredTorchState;
            set => Current.DesiredTorchState = value;
        }

        public void AddTorchListener(ITorchListener listener)
        {
            Current.AddTorchListener(ArgumentValidation.RequireNotNull(listener, nameof(listener)));
        }

        public void RemoveTorchListener(ITorchListener listener)
        {
            Current.RemoveTorchListener(ArgumentValidation.RequireNotNull(listener, nameof(listener)));
        }

        /// <summary>
        /// Subscriptions are not stored here; add and remove forward the same delegate so the
        /// implementation can match a removal to its earlier add.
        /// </summary>
        public event EventHandler<FrameOutputEventArgs> FrameOutput
        {
            add => Current.FrameOutput += value;
            remove => Current.FrameOutput -= value;
        }

        public event EventHandler<FrameSourceStateChangedEventArgs> StateChanged
        {
            add => Current.StateChanged += value;
            remove => Current.StateChanged -= value;
        }

        public event EventHandler<TorchEventArgs> TorchStateChanged
        {
            add => Current.TorchStateChanged += value;
            remove => Current.TorchStateChanged -= value;
        }

        /// <summary>
        /// Central access point for every instance member: a Camera without an implementation
        /// throws here on first use rather than at construction.
        /// </summary>
        internal CameraAbstract Current => implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();
    }

    /// <summary>
    /// Unlike Camera, the public constructor always asks the factory for an implementation, while
    /// the internal one wraps an existing implementation and refuses null.
    /// </summary>
    public class CameraSettings
    {
        internal CameraSettingsAbstract implementation;

        internal CameraSettings(CameraSettingsAbstract implementation)
        {
            this.implementation = ArgumentValidation.RequireNotNull(implementation, nameof(implementation));
        }

        public static bool IsSupported => Factory.IsSupported;

        internal CameraSettingsAbstract Current => implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();

        /// <summary>
        /// Public and settable, unlike Camera's factory; it drives both IsSupported and the public
        /// constructor.
        /// </summary>
        public static CameraSettingsFactory Factory { get; set; } = new CameraSettingsFactory();

        public CameraSettings()
        {
            implementation = Factory.Create(this);
        }

        public VideoResolution PreferredResolution
        {
            get => Current.PreferredResolution;
            set => Current.PreferredResolution = value;
        }

        public float ZoomFactor
        {
            get => Current.ZoomFactor;
            set => Current.ZoomFactor = value;
        }

        public bool ShouldPreferSmoothAutoFocus
        {
            get => Current.ShouldPreferSmoothAutoFocus;
            set => Current.ShouldPreferSmoothAutoFocus = value;
        }

        public FocusRange FocusRange
        {
            get => Current.FocusRange;
            set => Current.FocusRange = value;
        }

        public FocusGestureStrategy FocusGestureStrategy
        {
            get => Current.FocusGestureStrategy;
            set => Current.FocusGestureStrategy = value;
        }

        public float ZoomGestureZoomFactor
        {
            get => Current.ZoomGestureZoomFactor;
            set => Current.ZoomGestureZoomFactor = value;
        }

        /// <summary>
        /// Only the name is checked for null; the value, including null, passes to the
        /// implementation unchanged.
        /// </summary>
        public void SetProperty(string name, object value)
        {
            Current.SetProperty(ArgumentValidation.RequireNotNull(name, nameof(name)), value);
        }

        public object GetProperty(string name)
        {
            return Current.GetProperty(ArgumentValidation.RequireNotNull(name, nameof(name)));
        }

        public T GetProperty<T>(string name)
        {
            return Current.GetProperty<T>(ArgumentValidation.RequireNotNull(name, nameof(name)));
        }

        /// <summary>
        /// The name is validated before the lookup, so a null name throws instead of returning
        /// false.
        /// </summary>
        public bool TryGetProperty<T>(string name, out T result)
        {
            return Current.TryGetProperty(ArgumentValidation.RequireNotNull(name, nameof(name)), out result);
        }
    }

    /// <summary>
    /// Carries the unified source and frame data; the constructor stores either argument without a
    /// null check.
    /// </summary>
    public class FrameOutputEventArgs : EventArgs
    {
        public IFrameSource Source { get; }
        
        public IFrameData FrameData { get; }

        public FrameOutputEventArgs(IFrameSource source, IFrameData frameData)
        {
            this.Source = source;
            FrameData = frameData;
        }
    }

    public class FrameSourceStateChangedEventArgs : EventArgs
    {
        public IFrameSource Source { get; }
        
        public FrameSourceState NewState { get; }

        public FrameSourceStateChangedEventArgs(IFrameSource source, FrameSourceState newState)
        {
            this.Source = source;
            NewState = newState;
        }
    }

    /// <summary>
    /// Raised through Camera.TorchStateChanged with the already converted torch state.
    /// </summary>
    public class TorchEventArgs : EventArgs
    {
        public TorchState State { get; }

        public TorchEventArgs(TorchState state)
        {
            State = state;
        }
    }
}
