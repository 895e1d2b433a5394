namespace Evsanix.DataCapture.Core.Common.Buffer.Unified.Shared
{
    /// <summary>
    /// Describes the framework neutral abstract API for <see cref="EncodingRange"/>.
    /// </summary>
    internal abstract class EncodingRangeAbstract
    {
        /// <summary>
        /// IANA name for the encoding of the range. This is the name as returned by Java under Android and Swift under iOS.
        /// </summary>
        public abstract string IanaName { get; }

        /// <summary>
        /// Inclusive start index of the range.
        /// </summary>
        public abstract uint StartIndex { get; }

        /// <summary>
        /// Exclusive end index of the range.
        /// </summary>
        public abstract uint EndIndex { get; }
    }
}
