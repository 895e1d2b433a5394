/*
 * Builds the flyout menu page by loading its XAML, binding it to a private view model that holds
 * the menu entries, and exposing the XAML list view through a public field so code outside the
 * page can reach it.
 */
using FieldLinkMobile.Models;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FieldLinkMobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlyoutPageMainPageFlyout : ContentPage
    {
        /// <summary>
        /// Stays null until the constructor assigns it.
        /// </summary>
        public ListView ListView;

        public FlyoutPageMainPageFlyout()
        {
            InitializeComponent();

            BindingContext = new FlyoutPageMainPageFlyoutViewModel();
            // Must come after InitializeComponent, which creates MenuItemsListView; before that
            // call the field would be null.
            ListView = MenuItemsListView;
        }

        class FlyoutPageMainPageFlyoutViewModel : INotifyPropertyChanged
        {
            public ObservableCollection<FlyoutPageMainPageFlyoutMenuItem> MenuItems { get; set; }

            public FlyoutPageMainPageFlyoutViewModel()
            {
                // The menu holds one entry, whose TargetType names the page type tied to it.
                MenuItems = new ObservableCollection<FlyoutPageMainPageFlyoutMenuItem>(new[]
                {
                    new FlyoutPageMainPageFlyoutMenuItem { Id = 0, Title = "Search", TargetType = typeof(SearchPage) }
                    });
            }
            #region INotifyPropertyChanged Implementation
            public event PropertyChangedEventHandler PropertyChanged;
            void OnPropertyChanged([CallerMemberName] string propertyName = "")
            {
                // Returns early when no handler is subscribed, so invoking the event never
                // dereferences null.
                if (PropertyChanged == null)
                    return;

                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
            #endregion
        }
    }
}
