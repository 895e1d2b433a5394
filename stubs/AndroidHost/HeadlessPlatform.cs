// Stand-in for the Android renderers (not available here): a headless Forms platform. It provides
// the platform services and system resources, marks shown pages platform-enabled, sends Appearing
// and Disappearing as pages are shown and left, writes each page and alert that appears to the
// host's output (standard output) and answers alerts; main-thread calls run in order.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace AndroidHost
{
    public static class HeadlessPlatform
    {
        private static readonly object Subscriber = new object();
        private static readonly HashSet<object> Watched = new HashSet<object>();

        /// <summary>
        /// The platform name Device.RuntimePlatform reports; the host's own, not "Android".
        /// </summary>
        public static string RuntimePlatform { get; set; } = "AndroidHost";

        internal static void Init()
        {
            Device.PlatformServices = new PlatformServices();
            // Always phone, whereas Xamarin.Forms on Android picks tablet on devices with large
            // screens.
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            MessagingCenter.Subscribe<Page, AlertArguments>(Subscriber, Page.AlertSignalName, (page, alert) =>
            {
                Console.WriteLine($"[alert] {alert.Title}: {alert.Message}");
                // Every alert is answered false at once, as if cancel were pressed, unlike
                // Xamarin.Forms on Android, which shows a dialog and waits for the user's tap.
                alert.SetResult(false);
            });
        }

        /// <summary>
        /// Shows the app's main page, and each main page it sets later.
        /// </summary>
        internal static void Present(Application application)
        {
            if (Watch(application))
            {
                application.PageAppearing += (sender, page) =>
                {
                    page.IsPlatformEnabled = true;
                    if (!(page is NavigationPage)) Console.WriteLine($"[page] {page.GetType().Name}");
                };
                application.PropertyChanging += (sender, e) =>
                {
                    if (e.PropertyName == nameof(Application.MainPage)) application.MainPage?.SendDisappearing();
                };
                application.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == nameof(Application.MainPage)) Show(application.MainPage);
                };
            }
            Show(application.MainPage);
        }

        private static void Show(Page page)
        {
            if (page == null) return;
            if (Watch(page))
            {
                if (page is NavigationPage navigation) WatchNavigation(navigation);
                if (page is FlyoutPage flyout) WatchFlyout(flyout);
            }
            page.IsPlatformEnabled = true;
            page.SendAppearing();
            if (page is FlyoutPage shown)
            {
                Show(shown.Flyout);
                Show(shown.Detail);
            }
        }

        private static void WatchNavigation(NavigationPage navigation)
        {
            navigation.Pushed += (sender, e) =>
            {
                ((INavigationPageController)navigation).Peek(1)?.SendDisappearing();
                Show(e.Page);
            };
            navigation.Popped += (sender, e) =>
            {
                e.Page.SendDisappearing();
                Show(navigation.CurrentPage);
            };
            navigation.PoppedToRoot += (sender, e) =>
            {
                foreach (var page in ((PoppedToRootEventArgs)e).PoppedPages) page.SendDisappearing();
                Show(navigation.RootPage);
            };
        }

        private static void WatchFlyout(FlyoutPage flyout)
        {
            flyout.PropertyChanging += (sender, e) =>
            {
                if (e.PropertyName == nameof(FlyoutPage.Detail)) flyout.Detail?.SendDisappearing();
            };
            flyout.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(FlyoutPage.Detail)) Show(flyout.Detail);
            };
        }

        private static bool Watch(object element)
        {
            lock (Watched)
            {
                return Watched.Add(element);
            }
        }

        private class PlatformServices : IPlatformServices
        {
            private static readonly object MainThread = new object();
            private static readonly HttpClient Http = new HttpClient();

            /// <summary>
            /// Always false, whereas Xamarin.Forms on Android reports true on any thread other than
            /// the main one.
            /// </summary>
            public bool IsInvokeRequired => false;

            /// <summary>
            /// Always Light whatever the system setting, unlike Android, which follows the device's
            /// night mode.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public string RuntimePlatform => HeadlessPlatform.RuntimePlatform;

            /// <summary>
            /// Runs the action at once; the lock keeps main-thread calls in order.
            /// </summary>
            public void BeginInvokeOnMainThread(Action action)
            {
                lock (MainThread)
                {
                    action();
                }
            }

            public Ticker CreateTicker() => new TimerTicker();

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input)
            {
                using (var md5 = MD5.Create())
                {
                    return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
                }
            }

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small:
                    case NamedSize.Caption: return 12;
                    case NamedSize.Medium:
                    case NamedSize.Body: return 16;
                    case NamedSize.Large:
                    case NamedSize.Subtitle: return 20;
                    case NamedSize.Header:
                    case NamedSize.Title: return 24;
                    default: return 14;
                }
            }

            public Color GetNamedColor(string name) => Color.Default;

            /// <summary>
            /// The cancellation token is ignored, so cancelling does not stop the download, unlike
            /// Xamarin.Forms on Android, which passes the token to its HTTP call.
            /// </summary>
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Http.GetStreamAsync(uri);

            public IIsolatedStorageFile GetUserStoreForApplication() => new AppStorage();

            /// <summary>
            /// Only writes the address to output, whereas Xamarin.Forms on Android starts an
            /// activity to open it.
            /// </summary>
            public void OpenUriAction(Uri uri) => Console.WriteLine($"[open] {uri}");

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ =>
                {
                    if (!callback()) timer.Dispose();
                }, null, interval, interval);
            }

            public void QuitApplication() => (Forms.Context as Activity)?.Finish();

            /// <summary>
            /// Nothing is rendered, so native views take no room.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(Size.Zero);
        }

        /// <summary>
        /// Drives animations from a timer, a frame every 16 ms.
        /// </summary>
        private class TimerTicker : Ticker
        {
            private Timer timer;

            protected override void EnableTimer()
            {
                timer = new Timer(_ => Device.BeginInvokeOnMainThread(() => SendSignals(-1)), null, 16, 16);
            }

            protected override void DisableTimer()
            {
                timer?.Dispose();
                timer = null;
            }
        }

        /// <summary>
        /// The app's storage, a folder in the machine's temporary folder.
        /// </summary>
        private class AppStorage : IIsolatedStorageFile
        {
            private static readonly string Root = Path.Combine(Path.GetTempPath(), "AndroidHost", "storage");

            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));

            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.None);

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
            {
                return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
            }

            private static string Full(string path) => Path.Combine(Root, path);
        }

        private class SystemResourcesProvider : ISystemResourcesProvider
        {
            /// <summary>
            /// Empty, so lookups of the Device.Styles keys find nothing, unlike Xamarin.Forms on
            /// Android, which fills those system styles.
            /// </summary>
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }
    }

    /// <summary>
    /// The Android system's side of an app: it starts the app's main activity as Android does and
    /// moves it through its lifecycle.
    /// </summary>
    public static class ActivityLauncher
    {
        public static Activity StartMainActivity(Assembly app)
        {
            var type = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            var activity = (Activity)Activator.CreateInstance(type);
            activity.PerformLaunch(null);
            return activity;
        }

        /// <summary>
        /// Pauses and stops the activity: the app is put to sleep.
        /// </summary>
        public static void Stop(Activity activity) => activity.PerformStop();

        /// <summary>
        /// Starts the app and runs it until the end of <paramref name="input"/> or until it
        /// finishes itself, then puts it to sleep.
        /// </summary>
        public static void Run(Assembly app, TextReader input)
        {
            var activity = StartMainActivity(app);
            var endOfInput = Task.Run(() =>
            {
                while (input.ReadLine() != null)
                {
                }
            });
            Task.WaitAny(endOfInput, activity.Finished);
            Stop(activity);
        }
    }
}
