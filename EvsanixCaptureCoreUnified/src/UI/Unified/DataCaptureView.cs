namespace Evsanix.DataCapture.Core.UI.Unified
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Evsanix.DataCapture.Core.Capture.Unified;
    using Xamarin.Forms;

    /// <summary>
    /// Shows the frames of a <see cref="DataCaptureContext"/> with its overlays drawn on top. The
    /// overlays take their binding context from the view.
    /// </summary>
    [ContentProperty(nameof(Overlays))]
    public class DataCaptureView : View
    {
        public static readonly BindableProperty DataCaptureContextProperty =
            BindableProperty.Create(nameof(DataCaptureContext), typeof(DataCaptureContext), typeof(DataCaptureView));

        public DataCaptureView()
        {
            var overlays = new ObservableCollection<IDataCaptureOverlay>();
            overlays.CollectionChanged += (sender, e) => InheritBindingContext(e.NewItems);
            Overlays = overlays;
        }

        public DataCaptureContext DataCaptureContext
        {
            get => (DataCaptureContext)GetValue(DataCaptureContextProperty);
            set => SetValue(DataCaptureContextProperty, value);
        }

        public IList<IDataCaptureOverlay> Overlays { get; }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            InheritBindingContext(Overlays);
        }

        private void InheritBindingContext(System.Collections.IEnumerable overlays)
        {
            foreach (var overlay in overlays ?? new object[0])
            {
                if (overlay is BindableObject bindable)
                {
                    SetInheritedBindingContext(bindable, BindingContext);
                }
            }
        }
    }

    /// <summary>
    /// An overlay drawn by a <see cref="DataCaptureView"/>.
    /// </summary>
    public interface IDataCaptureOverlay
    {
    }

    /// <summary>
    /// A viewfinder drawn by an overlay to show the user where to aim.
    /// </summary>
    public interface IViewfinder
    {
    }

    /// <summary>
    /// A rectangular viewfinder.
    /// </summary>
    public class RectangularViewfinder : IViewfinder
    {
    }
}
