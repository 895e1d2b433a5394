/*
 * Holds the placements of one scanned title for the results page and sets the
 * more-than-one-placement flag from their count; both properties raise change notifications
 * through the base class's SetProperty.
 */
using System.Collections.Generic;
using FieldLinkMobile.Models;

namespace FieldLinkMobile.ViewModels
{
    /// <summary>
    /// The placements of one title, with the notice when there is more than one.
    /// </summary>
    public class ScanResultsViewModel : BaseViewModel
    {
        private List<BookSetting> bookSettings;
        private bool displayMultipleAlert;

        public ScanResultsViewModel(List<BookSetting> bookSettings)
        {
            BookSettings = bookSettings;
            // Count is read after BookSettings is set, so a null list throws here; one placement
            // gives false, two or more give true.
            DisplayMultipleAlert = bookSettings.Count > 1;
        }

        public List<BookSetting> BookSettings
        {
            get => bookSettings;
            set => SetProperty(ref bookSettings, value);
        }

        public bool DisplayMultipleAlert
        {
            get => displayMultipleAlert;
            set => SetProperty(ref displayMultipleAlert, value);
        }
    }
}
