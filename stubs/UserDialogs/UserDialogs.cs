// Stand-in for Acr.UserDialogs, which is not served here: the members the app calls. Each dialog
// is written to the host's output (standard output) and completes at once.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public enum MaskType
    {
        Black,
        Gradient,
        Clear,
        None,
    }

    public interface IUserDialogs
    {
        Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null);

        void ShowLoading(string title = null, MaskType? maskType = null);

        void HideLoading();
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; } = new HostOutputDialogs();

        /// <summary>
        /// Called by the Android head with its activity; dialogs here need nothing from it.
        /// </summary>
        public static void Init(object activity)
        {
        }

        private class HostOutputDialogs : IUserDialogs
        {
            private string loading;

            public Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null)
            {
                Console.WriteLine($"[alert] {title}: {message}");
                return Task.CompletedTask;
            }

            public void ShowLoading(string title = null, MaskType? maskType = null)
            {
                loading = title;
                Console.WriteLine($"[loading] {title}");
            }

            public void HideLoading()
            {
                if (loading == null) return;
                loading = null;
                Console.WriteLine("[loading done]");
            }
        }
    }
}
