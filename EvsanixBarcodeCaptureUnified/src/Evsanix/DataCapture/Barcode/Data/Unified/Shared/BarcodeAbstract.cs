using System.Collections.Generic;
using Evsanix.DataCapture.Core.Common.Buffer.Unified;

namespace Evsanix.DataCapture.Barcode.Data.Unified.Shared
{
    /// <summary>
    /// Describes the framework neutral abstract API for <see cref="Barcode"/>.
    /// </summary>
    internal abstract class BarcodeAbstract
    {
        public abstract string Data { get; }

        public abstract Symbology Symbology { get; }

        public abstract IList<EncodingRange> EncodingRanges { get; }
    }

    /// <summary>
    /// Describes the framework neutral abstract API for <see cref="SymbologySettings"/>.
    /// </summary>
    internal abstract class SymbologySettingsAbstract
    {
        public abstract Symbology Symbology { get; }

        public abstract bool Enabled { get; set; }
    }
}
