/*
 * Android entry activity. It initializes Forms with itself, so Forms.Context, which
 * CloseApplication finishes, is this activity. It then initializes the dialog library and only
 * after that loads the shared App.
 */
using Acr.UserDialogs;
using Android.App;
using Android.OS;

namespace FieldLinkMobile.Droid
{
    [Activity(Label = "FieldLinkMobile", MainLauncher = true)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            UserDialogs.Init(this);
            LoadApplication(new App());
        }
    }
}
