// Stand-in for Xamarin.Forms' Android platform (not served here): Forms.Init installs the headless
// platform, and FormsAppCompatActivity shows the app and passes the activity's lifecycle on to it.
namespace Xamarin.Forms
{
    public static class Forms
    {
        /// <summary>
        /// The activity Forms was initialized with.
        /// </summary>
        public static global::Android.Content.Context Context { get; private set; }

        public static bool IsInitialized { get; private set; }

        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
            Context = activity;
            if (IsInitialized) return;
            AndroidHost.HeadlessPlatform.Init();
            IsInitialized = true;
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        private Application application;
        private bool started;
        private bool paused;

        protected void LoadApplication(Application application)
        {
            this.application = application;
            AndroidHost.HeadlessPlatform.Present(application);
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (started) return;
            started = true;
            application?.SendStart();
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (!paused) return;
            paused = false;
            application?.SendResume();
        }

        protected override void OnPause()
        {
            base.OnPause();
            paused = true;
            application?.SendSleep();
        }
    }
}
