using Android.App;
using FieldLinkMobile.Services;
using Xamarin.Forms;

[assembly: Dependency(typeof(FieldLinkMobile.Droid.CloseApplication))]

namespace FieldLinkMobile.Droid
{
    /// <summary>
    /// Closes the app by finishing the activity Forms runs in.
    /// </summary>
    public class CloseApplication : ICloseApplication
    {
        public void CloseApp()
        {
            ((Activity)Forms.Context).Finish();
        }
    }
}
