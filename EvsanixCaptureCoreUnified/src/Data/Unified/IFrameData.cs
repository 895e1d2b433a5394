namespace Evsanix.DataCapture.Core.Data.Unified
{
    /// <summary>
    /// A frame delivered by a frame source.
    /// </summary>
    public interface IFrameData
    {
    }
}
