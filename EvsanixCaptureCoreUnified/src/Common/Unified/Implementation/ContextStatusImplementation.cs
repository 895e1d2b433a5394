/*
 * Adapts a native context status to the abstract API by reading the message, code and validity
 * from the wrapped object on each access.
 */
namespace Evsanix.DataCapture.Core.Common.Unified.Implementation
{
    using Evsanix.DataCapture.Core.Additions;
    using Evsanix.DataCapture.Core.Common.Unified.Shared;

    /// <summary>
    /// API of an implementation of ContextStatus.
    /// </summary>
    internal class ContextStatusImplementation : ContextStatusAbstract
    {
        public Evsanix.DataCapture.Core.Common.ContextStatus PlatformImpl { get; private set; }

        public ContextStatusImplementation(Evsanix.DataCapture.Core.Common.ContextStatus contextStatus)
        {
            // The argument is stored without a null check, so a null status only fails when a
            // property is first read, with a NullReferenceException.
            PlatformImpl = contextStatus;
        }

        public override string Message => PlatformImpl.Message;

        /// <summary>
        /// The cast to uint runs unchecked by default, so a negative native code would wrap to a
        /// large value.
        /// </summary>
        public override uint Code => (uint)PlatformImpl.Code;

        public override bool IsValid => PlatformImpl.Valid;
    }
}
