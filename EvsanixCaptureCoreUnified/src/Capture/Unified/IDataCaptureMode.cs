namespace Evsanix.DataCapture.Core.Capture.Unified
{
    /// <summary>
    /// A capture mode, such as barcode capture, that can be added to one <see cref="DataCaptureContext"/>.
    /// </summary>
    public interface IDataCaptureMode
    {
    }
}
