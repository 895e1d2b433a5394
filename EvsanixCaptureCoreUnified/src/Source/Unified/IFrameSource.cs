using System.Threading.Tasks;
using Evsanix.DataCapture.Core.Data.Unified;

namespace Evsanix.DataCapture.Core.Source.Unified
{
    /// <summary>
    /// A source of frames for a data capture context, such as a <see cref="Camera"/>.
    /// </summary>
    public interface IFrameSource
    {
        FrameSourceState DesiredState { get; }

        FrameSourceState CurrentState { get; }

        Task<bool> SwitchToDesiredStateAsync(FrameSourceState state);
    }

    /// <summary>
    /// Listener for the frames and state changes of a frame source.
    /// </summary>
    public interface IFrameSourceListener
    {
        void OnFrameOutput(IFrameSource source, IFrameData frame);

        void OnObservationStarted(IFrameSource source);

        void OnObservationStopped(IFrameSource source);

        void OnStateChanged(IFrameSource source, FrameSourceState newState);
    }

    /// <summary>
    /// Listener for the torch state of a camera.
    /// </summary>
    public interface ITorchListener
    {
        void OnTorchStateChanged(TorchState state);
    }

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

    public enum FocusRange
    {
        Full,
        Near,
        Far,
    }
}
