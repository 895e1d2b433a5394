/*
 * Holds a capture context, a barcode capture mode and a viewfinder as bindable properties, so
 * values set or bound on the view can reach its control template through template bindings. The
 * view itself draws nothing, has no change callbacks and checks nothing about the objects it is
 * given.
 */
using Evsanix.DataCapture.Barcode.Capture.Unified;
using Evsanix.DataCapture.Core.Capture.Unified;
using Evsanix.DataCapture.Core.UI.Unified;
using Xamarin.Forms;

namespace FieldLinkMobile.Controls
{
    /// <summary>
    /// The scanner: its control template (App.xaml's DataCaptureViewTemplate) shows the context
    /// with an overlay for the barcode capture.
    /// </summary>
    public class ScannerView : TemplatedView
    {
        /// <summary>
        /// Created with no default value, callback or validation, so each property stays null until
        /// a setter or binding supplies an object of the declared type.
        /// </summary>
        public static readonly BindableProperty DataCaptureContextProperty =
            BindableProperty.Create(nameof(DataCaptureContext), typeof(DataCaptureContext), typeof(ScannerView));

        public static readonly BindableProperty BarcodeCaptureProperty =
            BindableProperty.Create(nameof(BarcodeCapture), typeof(BarcodeCapture), typeof(ScannerView));

        /// <summary>
        /// Typed as the interface, so any viewfinder kind fits; SplitViewPageViewModel exposes a
        /// RectangularViewfinder under the same name.
        /// </summary>
        public static readonly BindableProperty ViewfinderProperty =
            BindableProperty.Create(nameof(Viewfinder), typeof(IViewfinder), typeof(ScannerView));

        public DataCaptureContext DataCaptureContext
        {
            get => (DataCaptureContext)GetValue(DataCaptureContextProperty);
            set => SetValue(DataCaptureContextProperty, value);
        }

        public BarcodeCapture BarcodeCapture
        {
            get => (BarcodeCapture)GetValue(BarcodeCaptureProperty);
            set => SetValue(BarcodeCaptureProperty, value);
        }

        public IViewfinder Viewfinder
        {
            get => (IViewfinder)GetValue(ViewfinderProperty);
            set => SetValue(ViewfinderProperty, value);
        }
    }
}
