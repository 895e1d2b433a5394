/*
 * The API a camera implementation must provide: frame-source states, position, torch control,
 * settings, and two ways to be notified. Callers can register listener objects or subscribe to
 * .NET events.
 */
using System;
using System.Threading.Tasks;

namespace Evsanix.DataCapture.Core.Source.Unified.Shared
{
    /// <summary>
    /// Describes the framework neutral abstract API for <see cref="Camera"/>.
    /// </summary>
    internal abstract class CameraAbstract
    {
        public abstract FrameSourceState DesiredState { get; }

        /// <summary>
        /// Unlike DesiredState, this can hold the transitional Starting and Stopping values of
        /// FrameSourceState.
        /// </summary>
        public abstract FrameSourceState CurrentState { get; }

        public abstract CameraPosition Position { get; }

        public abstract bool TorchAvailable { get; }

        /// <summary>
        /// The only settable member. The other state changes go through SwitchToDesiredStateAsync
        /// or ApplySettingsAsync.
        /// </summary>
        public abstract TorchState DesiredTorchState { get; set; }

        public abstract void AddListener(IFrameSourceListener listener);

        public abstract void RemoveListener(IFrameSourceListener listener);

        public abstract void AddTorchListener(ITorchListener listener);

        public abstract void RemoveTorchListener(ITorchListener listener);

        public abstract Task ApplySettingsAsync(CameraSettings settings);

        /// <summary>
        /// Completes with a bool result rather than returning it immediately.
        /// </summary>
        public abstract Task<bool> SwitchToDesiredStateAsync(FrameSourceState state);

        public abstract event EventHandler<FrameOutputEventArgs> FrameOutput;

        public abstract event EventHandler<FrameSourceStateChangedEventArgs> StateChanged;

        public abstract event EventHandler<TorchEventArgs> TorchStateChanged;
    }
}
