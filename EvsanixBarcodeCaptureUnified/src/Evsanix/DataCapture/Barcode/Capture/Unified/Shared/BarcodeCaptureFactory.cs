using System.Collections.Generic;
using Evsanix.DataCapture.Barcode.Capture.Unified.Implementation;
using Evsanix.DataCapture.Barcode.Data.Unified;
using Evsanix.DataCapture.Core.Capture.Unified;

namespace Evsanix.DataCapture.Barcode.Capture.Unified.Shared
{
    /// <summary>
    /// Factory for BarcodeCapture; it also provides the recommended camera settings.
    /// </summary>
    internal class BarcodeCaptureFactory
    {
        static BarcodeCaptureFactory()
        {
            BarcodeCaptureAbstract.RecommendedCameraSettings = BarcodeCaptureImplementation.GetRecommendedCameraSettings;
        }

        public virtual bool IsSupported => true;

        public virtual BarcodeCaptureAbstract Create(DataCaptureContext context, BarcodeCaptureSettings settings, BarcodeCapture barcodeCapture)
        {
            return new BarcodeCaptureImplementation(context, settings, barcodeCapture);
        }
    }

    /// <summary>
    /// Factory for BarcodeCaptureSettings.
    /// </summary>
    internal class BarcodeCaptureSettingsFactory
    {
        public virtual bool IsSupported => true;

        public virtual BarcodeCaptureSettingsAbstract Create(BarcodeCaptureSettings settings)
        {
            return new BarcodeCaptureSettingsImplementation();
        }
    }

    /// <summary>
    /// Describes the framework neutral abstract API for <see cref="BarcodeCaptureSettings"/>.
    /// </summary>
    internal abstract class BarcodeCaptureSettingsAbstract
    {
        public abstract ICollection<Symbology> EnabledSymbologies { get; }

        public abstract void EnableSymbologies(ICollection<Symbology> symbologies);

        public abstract void EnableSymbology(Symbology symbology, bool enabled);
    }

    /// <summary>
    /// Describes the framework neutral abstract API for <see cref="BarcodeCaptureSession"/>.
    /// </summary>
    internal abstract class BarcodeCaptureSessionAbstract
    {
        public abstract IList<Data.Unified.Barcode> NewlyRecognizedBarcodes { get; }
    }
}
