/*
 * Backs the shared selection settings with one engine settings object created with each instance;
 * every member forwards to it, converting symbologies with ToNative and FromNative. SelectionType
 * is translated in both directions through DependencyRegistry, which the selection type
 * implementations fill when they are constructed.
 */
using System;
using System.Collections.Generic;
using Evsanix.DataCapture.Barcode.Data.Unified;
using Evsanix.DataCapture.Barcode.Data.Unified.Implementation;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;
using Evsanix.DataCapture.Core.Additions;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Implementation
{
    /// <summary>
    /// Shared settings backed by the engine's selection settings. The selection type is found
    /// through the registry that each selection type's implementation fills.
    /// </summary>
    internal class BarcodeSelectionSettingsImplementation : BarcodeSelectionSettingsAbstract
    {
        public Barcode.Selection.Capture.BarcodeSelectionSettings PlatformImpl { get; private set; } = new Barcode.Selection.Capture.BarcodeSelectionSettings();

        public override SymbologySettings GetSymbologySettings(Symbology symbology)
        {
            // Builds a new SymbologySettings wrapper on each call rather than caching one per
            // symbology.
            return new SymbologySettings(new SymbologySettingsImplementation(PlatformImpl.GetSymbologySettings(symbology.ToNative())));
        }

        public override TimeSpan CodeDuplicateFilter
        {
            get => PlatformImpl.CodeDuplicateFilter;
            set => PlatformImpl.CodeDuplicateFilter = value;
        }

        /// <summary>
        /// The collection is converted from the engine's on every read.
        /// </summary>
        public override ICollection<Symbology> EnabledSymbologies => PlatformImpl.EnabledSymbologies.FromNative();

        public override void EnableSymbologies(ICollection<Symbology> symbologies) => PlatformImpl.EnableSymbologies(symbologies.ToNative());

        public override void EnableSymbology(Symbology symbology, bool enabled) => PlatformImpl.EnableSymbology(symbology.ToNative(), enabled);

        public override bool SingleBarcodeAutoDetection
        {
            get => PlatformImpl.SingleBarcodeAutoDetection;
            set => PlatformImpl.SingleBarcodeAutoDetection = value;
        }

        public override IBarcodeSelectionType SelectionType
        {
            // Returns the shared type registered for the engine's current selection type; an
            // engine type without a registered shared counterpart has no entry to find.
            get => DependencyRegistry<IBarcodeSelectionType>.Get(PlatformImpl.SelectionType);
            // Works for selection types whose implementation added the shared-to-engine pair, as
            // BarcodeSelectionTapSelectionImplementation does in its constructor.
            set => PlatformImpl.SelectionType = DependencyRegistry<Barcode.Selection.Capture.IBarcodeSelectionType>.Get(value);
        }

        /// <summary>
        /// Named properties go to the engine unchecked, for options without a typed member.
        /// </summary>
        public override void SetProperty(string name, object value) => PlatformImpl.SetProperty(name, value);

        public override object GetProperty(string name) => PlatformImpl.GetProperty(name);

        public override T GetProperty<T>(string name) => PlatformImpl.GetProperty<T>(name);

        public override bool TryGetProperty<T>(string name, out T result) => PlatformImpl.TryGetProperty(name, out result);
    }
}
