/*
 * Hands its store number and chain code to the view model whenever the page appears, hides the
 * loading dialog and starts the model's resume step; disappearing calls its sleep step, and the
 * handlers clear results or resume again.
 */
using System;
using System.Linq.Expressions;
using Acr.UserDialogs;
using FieldLinkMobile.ViewModels;
using Xamarin.Forms;

namespace FieldLinkMobile.Views
{
	public partial class SplitViewPage : ContentPage
	{
		public string StoreNumber;
		public string ChainCode;

		public SplitViewPage()
		{
			InitializeComponent();
		}

		protected override void OnAppearing()
        {
			// Both values are copied on every appearance, so the model has them before
			// OnResumeAsync runs.
			viewModel.ChainCode = ChainCode;
			viewModel.StoreNumber = StoreNumber;
            base.OnAppearing();
			UserDialogs.Instance.HideLoading();
            viewModel.OnResumeAsync();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            viewModel.OnSleep();
        }

        void OnClearToolbarItemClicked(object sender, EventArgs args)
        {
            viewModel.ClearResults();
        }

        void OnTapToContinueTapped(object sender, EventArgs args)
        {
            viewModel.OnResumeAsync();
        }
	}

}
