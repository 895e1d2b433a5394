// Stand-in for the capture engine's barcode data: barcodes, symbologies and the per symbology
// settings shared by the barcode modes' settings.
using System;
using System.Collections.Generic;
using System.Linq;
using Evsanix.DataCapture.Core.Common;
using Evsanix.DataCapture.Core.Common.Buffer;

namespace Evsanix.DataCapture.Barcode.Data
{
    public enum Symbology
    {
        Ean13Upca,
        Ean8,
        Upce,
        Code39,
        Code128,
        Qr,
    }

    public class Barcode
    {
        public Barcode(string data, Symbology symbology, IList<EncodingRange> encodingRanges)
        {
            Data = data;
            Symbology = symbology;
            EncodingRanges = encodingRanges;
        }

        public string Data { get; }

        public Symbology Symbology { get; }

        public IList<EncodingRange> EncodingRanges { get; }
    }

    public class SymbologySettings
    {
        internal SymbologySettings(Symbology symbology)
        {
            Symbology = symbology;
        }

        public Symbology Symbology { get; }

        public bool Enabled { get; set; }
    }

    /// <summary>
    /// Settings of a barcode mode: which symbologies it reads, each with its own settings.
    /// </summary>
    public abstract class BarcodeModeSettings : PropertyBag
    {
        private readonly Dictionary<Symbology, SymbologySettings> symbologies =
            Enum.GetValues(typeof(Symbology)).Cast<Symbology>().ToDictionary(s => s, s => new SymbologySettings(s));

        public TimeSpan CodeDuplicateFilter { get; set; } = TimeSpan.Zero;

        public ICollection<Symbology> EnabledSymbologies => symbologies.Values.Where(s => s.Enabled).Select(s => s.Symbology).ToList();

        public SymbologySettings GetSymbologySettings(Symbology symbology) => symbologies[symbology];

        public void EnableSymbology(Symbology symbology, bool enabled) => symbologies[symbology].Enabled = enabled;

        public void EnableSymbologies(ICollection<Symbology> enabled)
        {
            foreach (var symbology in enabled)
            {
                EnableSymbology(symbology, true);
            }
        }
    }
}
