/*
 * Public settings for BarcodeCapture and the session handed to its listeners. Settings get their
 * implementation from the static Factory in the constructor, while a session receives a ready one
 * from the capture implementation. Every public member forwards through Current, which throws the
 * ArgumentValidation exception when there is no implementation.
 */
using System.Collections.Generic;
using Evsanix.DataCapture.Barcode.Capture.Unified.Shared;
using Evsanix.DataCapture.Barcode.Data.Unified;
using Evsanix.DataCapture.Core.Additions;

namespace Evsanix.DataCapture.Barcode.Capture.Unified
{
    /// <summary>
    /// The settings of a <see cref="BarcodeCapture"/>: the symbologies it reads.
    /// </summary>
    public class BarcodeCaptureSettings
    {
        public static bool IsSupported => Factory.IsSupported;

        public static BarcodeCaptureSettings Create()
        {
            // Support is checked before anything is constructed, so an unsupported factory fails
            // here with the ArgumentValidation exception.
            if (!IsSupported)
                throw ArgumentValidation.NotImplementedInReferenceAssembly();
            return new BarcodeCaptureSettings();
        }

        /// <summary>
        /// The enabled symbologies; empty by default.
        /// </summary>
        public ICollection<Symbology> EnabledSymbologies => Current.EnabledSymbologies;

        public void EnableSymbologies(ICollection<Symbology> symbologies)
        {
            // A null collection is rejected before the call reaches the implementation, which
            // converts the symbologies for the engine.
            Current.EnableSymbologies(ArgumentValidation.RequireNotNull(symbologies, nameof(symbologies)));
        }

        public void EnableSymbology(Symbology symbology, bool enabled)
        {
            Current.EnableSymbology(symbology, enabled);
        }

        internal BarcodeCaptureSettings()
        {
            // Factory is read at construction, so replacing it affects only settings created
            // afterwards.
            implementation = Factory.Create(this);
        }

        internal BarcodeCaptureSettingsAbstract Current => implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();

        internal static BarcodeCaptureSettingsFactory Factory { get; set; } = new BarcodeCaptureSettingsFactory();
        private readonly BarcodeCaptureSettingsAbstract implementation;
    }

    /// <summary>
    /// The state of a barcode capture when its listeners are called: the barcodes recognized in
    /// the last processed frame.
    /// </summary>
    public class BarcodeCaptureSession
    {
        /// <summary>
        /// Each read wraps the engine barcodes anew in BarcodeCaptureSessionImplementation.
        /// </summary>
        public IList<Data.Unified.Barcode> NewlyRecognizedBarcodes => Current.NewlyRecognizedBarcodes;

        internal BarcodeCaptureSession(BarcodeCaptureSessionAbstract implementation)
        {
            // A session is never built without an implementation; null is rejected at once.
            this.implementation = ArgumentValidation.RequireNotNull(implementation, nameof(implementation));
        }

        internal BarcodeCaptureSessionAbstract Current => implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();

        private readonly BarcodeCaptureSessionAbstract implementation;
    }
}
