namespace Evsanix.DataCapture.Core.Common.Buffer.Unified
{
    using Evsanix.DataCapture.Core.Additions;
    using Evsanix.DataCapture.Core.Common.Buffer.Unified.Shared;
    
    /// <summary>
    /// Range of characters that are encoded in the same way.
    /// </summary>
    public class EncodingRange
    {
        private readonly EncodingRangeAbstract implementation;

        internal EncodingRange(EncodingRangeAbstract implementation)
        {
            // Null is rejected here, so Current's fallback throw is never reached for instances
            // built through this constructor.
            this.implementation = ArgumentValidation.RequireNotNull<EncodingRangeAbstract>(implementation, nameof(implementation));
        }

        /// <summary>
        /// Returns true if <see cref="EncodingRange"/> is supported on the current platform, false otherwise.
        /// </summary>
        /// <exception cref="System.NotImplementedException">At design time the 'IsSupported' property will thrown a <see cref="System.NotImplementedException"/> exception.</exception>
        public static bool IsSupported => Factory.IsSupported;

        /// <summary>
        /// IANA name for the encoding of the range. This is the name as returned by Java under Android and Swift under iOS.
        /// </summary>
        public string IanaName => Current.IanaName;

        /// <summary>
        /// Inclusive start index of the range.
        /// </summary>
        public uint StartIndex => Current.StartIndex;

        /// <summary>
        /// Exclusive end index of the range.
        /// </summary>
        public uint EndIndex => Current.EndIndex;

        /// <summary>
        /// The framework neutral EncodingRange instance.
        /// Implement the <see cref="EncodingRangeAbstract"/> for the respective platform.
        /// </summary>
        internal EncodingRangeAbstract Current => this.implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();

        /// <summary>
        /// The setter is public, so any caller can replace the factory that IsSupported reports
        /// from.
        /// </summary>
        public static EncodingRangeFactory Factory { get; set; } = new EncodingRangeFactory();
    }
}
