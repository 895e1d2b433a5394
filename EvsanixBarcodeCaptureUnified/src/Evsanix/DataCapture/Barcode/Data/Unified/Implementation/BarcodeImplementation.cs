using System.Collections.Generic;
using System.Linq;
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Core.Common.Buffer.Unified;
using Evsanix.DataCapture.Barcode.Data.Unified.Shared;

namespace Evsanix.DataCapture.Barcode.Data.Unified.Implementation
{
    /// <summary>
    /// Wraps the engine's barcode; its encoding ranges are wrapped through
    /// <see cref="EncodingRange.Factory"/>.
    /// </summary>
    internal class BarcodeImplementation : BarcodeAbstract
    {
        public Data.Barcode PlatformImpl { get; private set; }

        public BarcodeImplementation(Data.Barcode nativeInstance)
        {
            PlatformImpl = ArgumentValidation.RequireNotNull(nativeInstance, nameof(nativeInstance));
        }

        /// <summary>
        /// Wraps each engine barcode of a session's list.
        /// </summary>
        public static IList<Barcode> Wrap(IEnumerable<Data.Barcode> barcodes)
        {
            return barcodes.Select(barcode => new Barcode(new BarcodeImplementation(barcode))).ToList();
        }

        public override string Data => PlatformImpl.Data;

        public override Symbology Symbology => PlatformImpl.Symbology.FromNative();

        public override IList<EncodingRange> EncodingRanges => PlatformImpl.EncodingRanges.Select(EncodingRange.Factory.Create).ToList();
    }

    /// <summary>
    /// Wraps the engine's settings of one symbology.
    /// </summary>
    internal class SymbologySettingsImplementation : SymbologySettingsAbstract
    {
        public Data.SymbologySettings PlatformImpl { get; private set; }

        public SymbologySettingsImplementation(Data.SymbologySettings nativeInstance)
        {
            PlatformImpl = ArgumentValidation.RequireNotNull(nativeInstance, nameof(nativeInstance));
        }

        public override Symbology Symbology => PlatformImpl.Symbology.FromNative();

        public override bool Enabled
        {
            get => PlatformImpl.Enabled;
            set => PlatformImpl.Enabled = value;
        }
    }

    /// <summary>
    /// Conversions between the shared enums of the barcode modes and the engine's; each pair lists
    /// the same members in the same order.
    /// </summary>
    internal static class BarcodeNativeConversions
    {
        public static Data.Symbology ToNative(this Symbology value) => (Data.Symbology)value;

        public static Symbology FromNative(this Data.Symbology value) => (Symbology)value;

        public static ICollection<Data.Symbology> ToNative(this IEnumerable<Symbology> values) => values.Select(ToNative).ToList();

        public static ICollection<Symbology> FromNative(this IEnumerable<Data.Symbology> values) => values.Select(FromNative).ToList();
    }
}
