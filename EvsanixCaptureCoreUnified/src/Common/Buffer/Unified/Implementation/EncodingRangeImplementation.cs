/*
 * Adapts a native encoding range to the framework-neutral abstract API by reading through to the
 * wrapped platform object on every property access, so values are never cached here.
 */
namespace Evsanix.DataCapture.Core.Common.Buffer.Unified.Implementation
{
    using Evsanix.DataCapture.Core.Additions;
    using Evsanix.DataCapture.Core.Common.Buffer.Unified.Shared;

    /// <summary>
    /// API of an implementation of EncodingRange.
    /// </summary>
    internal class EncodingRangeImplementation : EncodingRangeAbstract
    {
        public Evsanix.DataCapture.Core.Common.Buffer.EncodingRange PlatformImpl { get; private set; }

        public EncodingRangeImplementation(Evsanix.DataCapture.Core.Common.Buffer.EncodingRange nativeInstance)
        {
            // Null is rejected at construction, which lets each getter below dereference
            // PlatformImpl without its own check.
            PlatformImpl = ArgumentValidation.RequireNotNull<Evsanix.DataCapture.Core.Common.Buffer.EncodingRange>(nativeInstance, nameof(nativeInstance));
        }


        public override string IanaName => PlatformImpl.IanaName;

        /// <summary>
        /// The uint cast runs in the default unchecked context, so a native value of -1 would come
        /// out as 4294967295.
        /// </summary>
        public override uint StartIndex => (uint)PlatformImpl.StartIndex;

        public override uint EndIndex => (uint)PlatformImpl.EndIndex;
    }
}
