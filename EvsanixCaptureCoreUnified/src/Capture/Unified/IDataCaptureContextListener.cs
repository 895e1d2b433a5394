namespace Evsanix.DataCapture.Core.Capture.Unified
{
    using Evsanix.DataCapture.Core.Common.Unified;
    using Evsanix.DataCapture.Core.Data.Unified;
    using Evsanix.DataCapture.Core.Source.Unified;

    /// <summary>
    /// Listener for changes of a <see cref="DataCaptureContext"/>: its frame source, its modes and its status.
    /// A listener added after the licence check learns the current status at once.
    /// </summary>
    public interface IDataCaptureContextListener
    {
        void OnFrameSourceChanged(DataCaptureContext dataCaptureContext, IFrameSource frameSource);

        void OnModeAdded(DataCaptureContext dataCaptureContext, IDataCaptureMode mode);

        void OnModeRemoved(DataCaptureContext dataCaptureContext, IDataCaptureMode mode);

        void OnStatusChanged(DataCaptureContext dataCaptureContext, ContextStatus contextStatus);
    }

    /// <summary>
    /// Listener for the frames a <see cref="DataCaptureContext"/> processes.
    /// </summary>
    public interface IDataCaptureContextFrameListener
    {
        void OnFrameProcessingStarted(DataCaptureContext dataCaptureContext, IFrameData frameData);

        void OnFrameProcessingFinished(DataCaptureContext dataCaptureContext, IFrameData frameData);
    }
}
