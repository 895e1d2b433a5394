/*
 * Builds public EncodingRange wrappers around native encoding ranges by pairing each one with a
 * new EncodingRangeImplementation. The constructor is internal, so only code inside the assembly
 * can create a factory.
 */
namespace Evsanix.DataCapture.Core.Common.Buffer.Unified.Shared
{
    using Evsanix.DataCapture.Core.Additions;
    using Evsanix.DataCapture.Core.Common.Buffer.Unified;
    using Evsanix.DataCapture.Core.Common.Buffer.Unified.Implementation;
    using System;

    /// <summary>
    /// Factory for EncodingRange.
    /// </summary>
    public class EncodingRangeFactory
    {
        internal EncodingRangeFactory()
        {
        }

        public virtual bool IsSupported => true;

        /// <summary>
        /// Each call allocates new wrappers, so passing the same native instance twice yields two
        /// distinct EncodingRange objects; a null argument throws in the implementation's
        /// constructor.
        /// </summary>
        public virtual EncodingRange Create(Evsanix.DataCapture.Core.Common.Buffer.EncodingRange nativeInstance)
        {
            return new EncodingRange(new EncodingRangeImplementation(nativeInstance));
        }
    }
}
