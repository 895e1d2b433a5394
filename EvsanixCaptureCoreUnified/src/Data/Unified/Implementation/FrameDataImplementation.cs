namespace Evsanix.DataCapture.Core.Data.Unified.Implementation
{
    /// <summary>
    /// Shared frame data around the engine's frame.
    /// </summary>
    internal class FrameDataImplementation : IFrameData
    {
        public FrameDataImplementation(Data.IFrameData frameData)
        {
            PlatformImpl = frameData;
        }

        public Data.IFrameData PlatformImpl { get; private set; }
    }
}
