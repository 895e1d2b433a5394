/*
 * Hosts a flyout menu. Picking an item creates a page of its TargetType through a parameterless
 * constructor, shows that page as the detail inside a NavigationPage, and closes the flyout.
 */
using FieldLinkMobile.Models;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FieldLinkMobile.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FlyoutPageMainPage : FlyoutPage
	{
		public FlyoutPageMainPage()
		{
			InitializeComponent();
			FlyoutPage.ListView.ItemSelected += ListView_ItemSelected;
		}

		void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			if (e.SelectedItem is FlyoutPageMainPageFlyoutMenuItem item) {
                Page page = (Page)Activator.CreateInstance(item.TargetType);
				page.Title = item.Title;

				Detail = new NavigationPage(page);
				IsPresented = false;

                // Clearing the selection lets the same item be picked again, because re-selecting
                // an already selected item raises no event.
                FlyoutPage.ListView.SelectedItem = null;
			}
		}
	}
}
