using System.Collections.Generic;
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Core.Common.Buffer.Unified;
using Evsanix.DataCapture.Barcode.Data.Unified.Shared;

namespace Evsanix.DataCapture.Barcode.Data.Unified
{
    /// <summary>
    /// A recognized barcode: its data, its symbology and how its data is encoded.
    /// </summary>
    public class Barcode
    {
        internal Barcode(BarcodeAbstract implementation)
        {
            this.implementation = ArgumentValidation.RequireNotNull(implementation, nameof(implementation));
        }

        /// <summary>
        /// The data encoded in the barcode.
        /// </summary>
        public string Data => Current.Data;

        public Symbology Symbology => Current.Symbology;

        /// <summary>
        /// The ranges of <see cref="Data"/> that are encoded the same way.
        /// </summary>
        public IList<EncodingRange> EncodingRanges => Current.EncodingRanges;

        internal BarcodeAbstract Current => implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();

        private readonly BarcodeAbstract implementation;
    }

    /// <summary>
    /// The barcode symbologies the modes can read.
    /// </summary>
    public enum Symbology
    {
        Ean13Upca,
        Ean8,
        Upce,
        Code39,
        Code128,
        Qr,
    }

    /// <summary>
    /// The settings of one symbology in a mode's settings.
    /// </summary>
    public class SymbologySettings
    {
        internal SymbologySettings(SymbologySettingsAbstract implementation)
        {
            this.implementation = ArgumentValidation.RequireNotNull(implementation, nameof(implementation));
        }

        public Symbology Symbology => Current.Symbology;

        /// <summary>
        /// Whether the mode reads this symbology.
        /// </summary>
        public bool Enabled
        {
            get { return Current.Enabled; }
            set { Current.Enabled = value; }
        }

        internal SymbologySettingsAbstract Current => implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();

        private readonly SymbologySettingsAbstract implementation;
    }
}
