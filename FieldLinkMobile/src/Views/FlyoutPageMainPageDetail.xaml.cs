/*
 * A detail page that only loads its compiled XAML layout, with no code of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FieldLinkMobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlyoutPageMainPageDetail : ContentPage
    {
        public FlyoutPageMainPageDetail()
        {
            InitializeComponent();
        }
    }
}
