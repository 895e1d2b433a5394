/*
 * Wraps platform frame data in the unified IFrameData implementation, creating a new wrapper on
 * each call.
 */
using Evsanix.DataCapture.Core.Data.Unified;
using Evsanix.DataCapture.Core.Data.Unified.Implementation;

namespace Evsanix.DataCapture.Core.Source.Unified.Shared
{
    public static class FrameDataFactory
    {
        public static IFrameData Create(Data.IFrameData frameData)
        {
            return new FrameDataImplementation(frameData);
        }
    }
}
