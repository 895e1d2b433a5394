/*
 * Converts the engine's context and frame-processing callbacks into calls on the shared listener
 * interfaces, so shared code never sees engine types. Each callback swaps engine objects for
 * shared ones before forwarding. The context, frame source and mode are looked up in
 * DependencyRegistry by their engine instance. Status and frame data are wrapped fresh on every
 * call. Each redirector holds only its target listener, and the forwarding order is the order in
 * which the engine raises the callbacks.
 */
namespace Evsanix.DataCapture.Core.Capture.Unified.Implementation
{
    using Evsanix.DataCapture.Core.Additions;
    using Evsanix.DataCapture.Core.Common.Unified;
    using Evsanix.DataCapture.Core.Common.Unified.Implementation;
    using Evsanix.DataCapture.Core.Data.Unified.Implementation;
    using Evsanix.DataCapture.Core.Source.Unified;
    using Evsanix.DataCapture.Core.Unified.Implementation;

    /// <summary>
    /// Turns the engine's context callbacks into calls on one shared listener, with the shared
    /// context, frame source and mode registered for the engine's.
    /// </summary>
    internal class DataCaptureContextListenerRedirector : PlatformBase, Capture.IDataCaptureContextListener
    {
        /// <summary>
        /// The shared listener that receives every forwarded callback; it is fixed at construction.
        /// </summary>
        private readonly IDataCaptureContextListener listener;

        internal DataCaptureContextListenerRedirector(IDataCaptureContextListener listener)
        {
            this.listener = ArgumentValidation.RequireNotNull(listener, nameof(listener));
        }

        public void OnFrameSourceChanged(Capture.DataCaptureContext context, Source.IFrameSource frameSource)
        {
            // Looking up the context and frame source by their engine instances hands the listener
            // the shared objects registered for them, not new wrappers, so it can compare them by
            // reference with ones it already holds.
            listener.OnFrameSourceChanged(DependencyRegistry<DataCaptureContext>.Get(context), DependencyRegistry<IFrameSource>.Get(frameSource));
        }

        public void OnModeAdded(Capture.DataCaptureContext context, Capture.DataCaptureMode mode)
        {
            // Modes are looked up under the shared IDataCaptureMode type, so the listener receives
            // whatever shared mode was registered for this engine mode.
            listener.OnModeAdded(DependencyRegistry<DataCaptureContext>.Get(context), DependencyRegistry<IDataCaptureMode>.Get(mode));
        }

        public void OnModeRemoved(Capture.DataCaptureContext context, Capture.DataCaptureMode mode)
        {
            listener.OnModeRemoved(DependencyRegistry<DataCaptureContext>.Get(context), DependencyRegistry<IDataCaptureMode>.Get(mode));
        }

        public void OnStatusChanged(Capture.DataCaptureContext context, Common.ContextStatus contextStatus)
        {
            // Statuses have no registry entry, so each callback builds a new ContextStatus around
            // the engine status. Two status callbacks never deliver the same object.
            listener.OnStatusChanged(DependencyRegistry<DataCaptureContext>.Get(context), new ContextStatus(new ContextStatusImplementation(contextStatus)));
        }
    }

    /// <summary>
    /// Turns the engine's frame processing callbacks into calls on one shared frame listener.
    /// </summary>
    internal class DataCaptureContextFrameListenerRedirector : PlatformBase, Capture.IDataCaptureContextFrameListener
    {
        private readonly IDataCaptureContextFrameListener listener;

        internal DataCaptureContextFrameListenerRedirector(IDataCaptureContextFrameListener listener)
        {
            // The listener is stored exactly as passed.
            this.listener = listener;
        }

        public void OnFrameProcessingStarted(Capture.DataCaptureContext context, Data.IFrameData frameData)
        {
            // A new FrameDataImplementation is made for each callback. The started and finished
            // calls for one frame therefore get two distinct wrappers around the same engine
            // frame, and only their PlatformImpl values match.
            listener.OnFrameProcessingStarted(DependencyRegistry<DataCaptureContext>.Get(context), new FrameDataImplementation(frameData));
        }

        public void OnFrameProcessingFinished(Capture.DataCaptureContext context, Data.IFrameData frameData)
        {
            listener.OnFrameProcessingFinished(DependencyRegistry<DataCaptureContext>.Get(context), new FrameDataImplementation(frameData));
        }
    }
}
