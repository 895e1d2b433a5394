using Evsanix.DataCapture.Barcode.Capture.Unified;
using Evsanix.DataCapture.Core.UI.Unified;
using Xamarin.Forms;

namespace Evsanix.DataCapture.Barcode.UI.Unified
{
    /// <summary>
    /// Overlay of a <see cref="DataCaptureView"/> that draws the codes a <see cref="Capture.Unified.BarcodeCapture"/>
    /// recognizes, in its own <see cref="Style"/>, with an optional viewfinder. It takes its
    /// binding context from the view.
    /// </summary>
    public class BarcodeCaptureOverlay : BindableObject, IDataCaptureOverlay
    {
        public static readonly BindableProperty BarcodeCaptureProperty =
            BindableProperty.Create(nameof(BarcodeCapture), typeof(BarcodeCapture), typeof(BarcodeCaptureOverlay));

        public static readonly BindableProperty StyleProperty =
            BindableProperty.Create(nameof(Style), typeof(BarcodeCaptureOverlayStyle), typeof(BarcodeCaptureOverlay), BarcodeCaptureOverlayStyle.Legacy);

        public static readonly BindableProperty ViewfinderProperty =
            BindableProperty.Create(nameof(Viewfinder), typeof(IViewfinder), typeof(BarcodeCaptureOverlay));

        public BarcodeCapture BarcodeCapture
        {
            get => (BarcodeCapture)GetValue(BarcodeCaptureProperty);
            set => SetValue(BarcodeCaptureProperty, value);
        }

        public BarcodeCaptureOverlayStyle Style
        {
            get => (BarcodeCaptureOverlayStyle)GetValue(StyleProperty);
            set => SetValue(StyleProperty, value);
        }

        public IViewfinder Viewfinder
        {
            get => (IViewfinder)GetValue(ViewfinderProperty);
            set => SetValue(ViewfinderProperty, value);
        }
    }

    /// <summary>
    /// How a <see cref="BarcodeCaptureOverlay"/> draws recognized codes.
    /// </summary>
    public enum BarcodeCaptureOverlayStyle
    {
        Legacy,
        Frame,
    }
}
