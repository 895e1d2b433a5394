/*
 * Declares the framework neutral settings contract for barcode selection and the factory that
 * creates it; BarcodeSelectionSettingsImplementation fulfills every member by forwarding to an
 * engine settings object.
 */
using System;
using System.Collections.Generic;
using Evsanix.DataCapture.Barcode.Data.Unified;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Implementation;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared
{
    /// <summary>
    /// Describes the framework neutral abstract API for <see cref="BarcodeSelectionSettings"/>.
    /// </summary>
    internal abstract class BarcodeSelectionSettingsAbstract
    {
        public abstract SymbologySettings GetSymbologySettings(Symbology symbology);

        public abstract TimeSpan CodeDuplicateFilter { get; set; }

        public abstract ICollection<Symbology> EnabledSymbologies { get; }

        public abstract void EnableSymbologies(ICollection<Symbology> symbologies);

        public abstract void EnableSymbology(Symbology symbology, bool enabled);

        public abstract bool SingleBarcodeAutoDetection { get; set; }

        /// <summary>
        /// The implementation can map only selection types whose implementation registered itself
        /// in DependencyRegistry.
        /// </summary>
        public abstract IBarcodeSelectionType SelectionType { get; set; }

        /// <summary>
        /// Named property access for options without a typed member;
        /// BarcodeSelectionSettingsImplementation passes values to the engine unchecked.
        /// </summary>
        public abstract void SetProperty(string name, object value);

        public abstract object GetProperty(string name);

        public abstract T GetProperty<T>(string name);

        public abstract bool TryGetProperty<T>(string name, out T result);
    }

    /// <summary>
    /// Factory for BarcodeSelectionSettings.
    /// </summary>
    internal class BarcodeSelectionSettingsFactory
    {
        public virtual bool IsSupported => true;

        /// <summary>
        /// The settings argument is unused; each call returns a new implementation with its own
        /// engine settings.
        /// </summary>
        public virtual BarcodeSelectionSettingsAbstract Create(BarcodeSelectionSettings settings)
        {
            return new BarcodeSelectionSettingsImplementation();
        }
    }
}
