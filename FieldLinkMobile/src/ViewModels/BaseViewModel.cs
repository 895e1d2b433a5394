using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using FieldLinkMobile.Models;
using FieldLinkMobile.Services;
using Xamarin.Forms;

namespace FieldLinkMobile.ViewModels
{
    /// <summary>
    /// Change notification, the busy flag, the book lookup and its error log that the pages share.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        private bool isBusy;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsBusy
        {
            get => isBusy;
            set => SetProperty(ref isBusy, value);
        }

        /// <summary>
        /// The notice shown above the placements when a title stands in more than one place.
        /// </summary>
        public string MultipleAlertText => "This title has more than one placement in this store.";

        public Task<IEnumerable<BookSetting>> GetBookSettings(StoreFixtureTitleRequest request, CancellationToken cancellationToken)
        {
            return DependencyService.Get<BookSettingDataStore>().GetBookSettingsAsync(request, cancellationToken);
        }

        /// <summary>
        /// Sends the error to the backend's log without waiting: a failed lookup usually means
        /// the backend can't be reached, and the log call would fail the same way.
        /// </summary>
        public void LogError(Exception exception, string method)
        {
            _ = DependencyService.Get<IErrorLogDataStore>().LogErrorAsync(new ErrorLog { Exception = exception.Message, InnerException = exception.InnerException?.Message, StackTrace = exception.StackTrace, Method = method });
        }

        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = "")
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
