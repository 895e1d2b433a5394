using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Android.App;
using AndroidHost;
using FieldLinkMobile.Droid;
using Microsoft.AspNetCore.Builder;
using Xamarin.Forms;
using Xunit;

namespace FieldLinkMobile.Tests
{
    /// <summary>
    /// Starts the backend stand-in once, starts the app's main activity on the Android host
    /// stand-in, and reads what the host writes.
    /// </summary>
    internal static class AppHarness
    {
        private static WebApplication backend;

        private static StringWriter output;

        public static HttpClient Api { get; } = new HttpClient { BaseAddress = new Uri(Backend.Configuration["Api:BaseUrl"]) };

        private static WebApplication Backend
        {
            get
            {
                if (backend == null)
                {
                    backend = BackendApi.Program.Build(new[] { "--Logging:LogLevel:Default=Warning" });
                    backend.StartAsync().GetAwaiter().GetResult();
                }
                return backend;
            }
        }

        public static Activity Start()
        {
            _ = Backend;
            output = new StringWriter();
            Console.SetOut(TextWriter.Synchronized(output));
            return ActivityLauncher.StartMainActivity(typeof(MainActivity).Assembly);
        }

        public static string Output => output.ToString();

        /// <summary>
        /// Waits without holding the test's thread, so the app's continuations can run.
        /// </summary>
        public static async Task WaitFor(Func<bool> condition)
        {
            for (var waited = 0; !condition() && waited < 10000; waited += 20)
            {
                await Task.Delay(20);
            }
            Assert.True(condition(), "Waited 10 s in vain. Host output:\n" + Output);
        }

        /// <summary>
        /// Runs <paramref name="action"/> with the backend stopped, as on a device without a
        /// network, then starts it again.
        /// </summary>
        public static async Task WithoutBackend(Func<Task> action)
        {
            await backend.StopAsync();
            await backend.DisposeAsync();
            backend = null;
            try
            {
                await action();
            }
            finally
            {
                _ = Backend;
            }
        }

        public static NavigationPage Navigation => (NavigationPage)((FlyoutPage)Application.Current.MainPage).Detail;

        public static T Find<T>(this Element page, string name) => page.FindByName<T>(name);

        public static void Click(this Button button) => ((IButtonController)button).SendClicked();

        public static void Click(this Page page, string toolbarItem) => ((IMenuItemController)page.ToolbarItems.Single(i => i.Text == toolbarItem)).Activate();

        /// <summary>
        /// The text of every label under <paramref name="element"/>.
        /// </summary>
        public static List<string> Labels(this Element element)
        {
            var labels = new List<string>();
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                if (child is Label label) labels.Add(label.Text);
                labels.AddRange(child.Labels());
            }
            return labels;
        }
    }
}
