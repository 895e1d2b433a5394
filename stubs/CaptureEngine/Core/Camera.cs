// Stand-in for the capture engine's camera: the device has one world-facing camera with a torch.
// Its states follow the desired state and it tells its listeners and handlers; it delivers no
// frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evsanix.DataCapture.Core.Common;
using Evsanix.DataCapture.Core.Data;

namespace Evsanix.DataCapture.Core.Source
{
    public enum FrameSourceState
    {
        Off,
        On,
        Starting,
        Stopping,
    }

    public enum TorchState
    {
        Off,
        On,
        Auto,
    }

    public enum CameraPosition
    {
        WorldFacing,
        UserFacing,
        Unspecified,
    }

    public enum VideoResolution
    {
        Auto,
        Hd,
        FullHd,
        Uhd4k,
    }

    public enum FocusGestureStrategy
    {
        None,
        Manual,
        ManualUntilCapture,
        AutoOnLocation,
    }

    public interface IFrameSource
    {
        FrameSourceState DesiredState { get; }

        FrameSourceState CurrentState { get; }
    }

    public interface IFrameSourceListener
    {
        void OnFrameOutput(IFrameSource source, IFrameData frame);

        void OnObservationStarted(IFrameSource source);

        void OnObservationStopped(IFrameSource source);

        void OnStateChanged(IFrameSource source, FrameSourceState newState);
    }

    public interface ITorchListener
    {
        void OnTorchStateChanged(TorchState state);
    }

    public class FrameOutputEventArgs : EventArgs
    {
        public FrameOutputEventArgs(IFrameSource source, IFrameData frameData)
        {
            Source = source;
            FrameData = frameData;
        }

        public IFrameSource Source { get; }

        public IFrameData FrameData { get; }
    }

    public class FrameSourceStateChangedEventArgs : EventArgs
    {
        public FrameSourceStateChangedEventArgs(IFrameSource source, FrameSourceState newState)
        {
            Source = source;
            NewState = newState;
        }

        public IFrameSource Source { get; }

        public FrameSourceState NewState { get; }
    }

    public class TorchEventArgs : EventArgs
    {
        public TorchEventArgs(TorchState state) => State = state;

        public TorchState State { get; }
    }

    public class CameraSettings : PropertyBag
    {
        public VideoResolution PreferredResolution { get; set; } = VideoResolution.Auto;

        public double ZoomFactor { get; set; } = 1;

        public bool ShouldPreferSmoothAutoFocus { get; set; }

        public FocusGestureStrategy FocusGestureStrategy { get; set; } = FocusGestureStrategy.ManualUntilCapture;

        public double ZoomGestureZoomFactor { get; set; } = 2;
    }

    public class Camera : IFrameSource
    {
        private static readonly Camera DefaultCamera = new Camera(CameraPosition.WorldFacing);

        private readonly List<IFrameSourceListener> listeners = new List<IFrameSourceListener>();
        private readonly List<ITorchListener> torchListeners = new List<ITorchListener>();
        private TorchState desiredTorchState = TorchState.Off;

        private Camera(CameraPosition position)
        {
            Position = position;
        }

        public static Camera GetDefaultCamera() => DefaultCamera;

        /// <summary>
        /// Null where the device has no camera at that position.
        /// </summary>
        public static Camera GetCamera(CameraPosition position) => position == DefaultCamera.Position ? DefaultCamera : null;

        public CameraPosition Position { get; }

        public FrameSourceState DesiredState { get; private set; } = FrameSourceState.Off;

        public FrameSourceState CurrentState { get; private set; } = FrameSourceState.Off;

        public CameraSettings Settings { get; private set; } = new CameraSettings();

        public bool TorchAvailable => true;

        public TorchState DesiredTorchState
        {
            get => desiredTorchState;
            set
            {
                if (desiredTorchState == value) return;
                desiredTorchState = value;
                foreach (var listener in torchListeners.ToList())
                {
                    listener.OnTorchStateChanged(value);
                }
                TorchStateChanged?.Invoke(this, new TorchEventArgs(value));
            }
        }

        /// <summary>
        /// Raised for each frame; the stand-in camera has none.
        /// </summary>
        public event EventHandler<FrameOutputEventArgs> FrameOutput;

        public event EventHandler<FrameSourceStateChangedEventArgs> StateChanged;

        public event EventHandler<TorchEventArgs> TorchStateChanged;

        public Task ApplySettingsAsync(CameraSettings settings)
        {
            Settings = settings ?? throw new ArgumentNullException(nameof(settings));
            return Task.CompletedTask;
        }

        /// <summary>
        /// Passes through Starting or Stopping on the way to the desired state.
        /// </summary>
        public Task<bool> SwitchToDesiredStateAsync(FrameSourceState state)
        {
            DesiredState = state;
            if (CurrentState != state)
            {
                ChangeState(state == FrameSourceState.On ? FrameSourceState.Starting : FrameSourceState.Stopping);
                ChangeState(state);
            }
            return Task.FromResult(true);
        }

        public void AddListener(IFrameSourceListener listener)
        {
            if (listener == null || listeners.Contains(listener)) return;
            listeners.Add(listener);
            listener.OnObservationStarted(this);
        }

        public void RemoveListener(IFrameSourceListener listener)
        {
            if (listener != null && listeners.Remove(listener))
            {
                listener.OnObservationStopped(this);
            }
        }

        public void AddTorchListener(ITorchListener listener)
        {
            if (listener != null && !torchListeners.Contains(listener)) torchListeners.Add(listener);
        }

        public void RemoveTorchListener(ITorchListener listener) => torchListeners.Remove(listener);

        private void ChangeState(FrameSourceState state)
        {
            CurrentState = state;
            foreach (var listener in listeners.ToList())
            {
                listener.OnStateChanged(this, state);
            }
            StateChanged?.Invoke(this, new FrameSourceStateChangedEventArgs(this, state));
        }
    }
}
