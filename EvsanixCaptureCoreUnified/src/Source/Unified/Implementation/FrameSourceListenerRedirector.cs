/*
 * Lets a unified frame-source listener receive platform callbacks. Each callback maps the platform
 * source back to the unified source registered by CameraImplementation, converts the frame or
 * state to unified types, and forwards it to the one wrapped listener.
 */
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Core.Capture.Unified.Implementation;
using Evsanix.DataCapture.Core.Data.Unified.Implementation;
using Evsanix.DataCapture.Core.Source;
using Evsanix.DataCapture.Core.Unified.Implementation;

namespace Evsanix.DataCapture.Core.Source.Unified.Implementation
{
    internal class FrameSourceListenerRedirector : PlatformBase, Source.IFrameSourceListener
    {
        private readonly Unified.IFrameSourceListener listener;

        internal FrameSourceListenerRedirector(Unified.IFrameSourceListener listener)
        {
            this.listener = ArgumentValidation.RequireNotNull(listener, nameof(listener));
        }

        /// <summary>
        /// A new FrameDataImplementation wraps each frame, and the source is resolved through the
        /// registry entries that CameraImplementation adds for each platform camera it obtains.
        /// </summary>
        public void OnFrameOutput(Source.IFrameSource source, Data.IFrameData frame)
        {
            var frameData = new FrameDataImplementation(frame);
            listener.OnFrameOutput(DependencyRegistry<Unified.IFrameSource>.Get(source), frameData);
        }

        public void OnObservationStarted(Source.IFrameSource source)
        {
            listener.OnObservationStarted(DependencyRegistry<Unified.IFrameSource>.Get(source));
        }

        public void OnObservationStopped(Source.IFrameSource source)
        {
            listener.OnObservationStopped(DependencyRegistry<Unified.IFrameSource>.Get(source));
        }

        public void OnStateChanged(Source.IFrameSource source, Source.FrameSourceState newState)
        {
            listener.OnStateChanged(DependencyRegistry<Unified.IFrameSource>.Get(source), newState.FromNative());
        }
    }
}
