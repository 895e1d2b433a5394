/*
 * Holds the chain list and the picked chain for the search page. Turning IsBusy on starts a chain
 * load from inside the change notification itself, so a page refreshes by setting IsBusy to true.
 * The load sets IsBusy back to false whether it succeeds or fails.
 */
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using FieldLinkMobile.Models;
using FieldLinkMobile.Services;
using Xamarin.Forms;

namespace FieldLinkMobile.ViewModels
{
    /// <summary>
    /// The chains to pick from and the picked chain. Setting <see cref="BaseViewModel.IsBusy"/> to
    /// true loads the chains.
    /// </summary>
    public class SearchPageViewModel : BaseViewModel
    {
        private Chain selectedChain;

        public ObservableCollection<Chain> Chains { get; } = new ObservableCollection<Chain>();

        public Chain SelectedChain
        {
            get => selectedChain;
            set => SetProperty(ref selectedChain, value);
        }

        public string ItemNumber { get; set; }

        public Task<bool> ValidateChainStore(ChainStoreValidateRequest request, CancellationToken cancellationToken)
        {
            return DependencyService.Get<ValidationDataStore>().ValidateChainStoreAsync(request, cancellationToken);
        }

        /// <summary>
        /// A load starts only on a change to true: SetProperty skips equal values, so setting true
        /// while already busy starts no second load.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = "")
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(IsBusy) && IsBusy)
            {
                // Not awaited, so an exception from the fetch goes unobserved, though the finally
                // block still clears IsBusy.
                _ = LoadChainsAsync();
            }
        }

        private async Task LoadChainsAsync()
        {
            try
            {
                var chains = await DependencyService.Get<ChainDataStore>().GetChainsAsync(CancellationToken.None);
                // Cleared only after the fetch returns, so the old list stays during the request
                // and after a failed one.
                Chains.Clear();
                foreach (var chain in chains)
                {
                    Chains.Add(chain);
                }
            }
            finally
            {
                // This raises the notification again, but the IsBusy check above stops it from
                // starting another load.
                IsBusy = false;
            }
        }
    }
}
