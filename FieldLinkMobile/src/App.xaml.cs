/*
 * Sets up the app: it registers six data stores with DependencyService, then picks the first page
 * from the RequireAuthentication setting, either a login page or the flyout page. On every start
 * and resume it checks camera access on Android only, asking for it through Xamarin.Essentials and
 * then through Plugin.Permissions. If the second check still reports Denied, the user is warned
 * but the app keeps running. Any exception during the checks is shown to the user, logged through
 * the error-log store and ends the app.
 */
using FieldLinkMobile.Models;
using FieldLinkMobile.Services;
using FieldLinkMobile.Views;

using Plugin.Permissions;
using Plugin.Permissions.Abstractions;

using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FieldLinkMobile
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();


            // The stores are registered before the start page is built, so later
            // DependencyService.Get calls can resolve them, including the error-log store used in
            // the CheckPermissions catch block.
            RegisterDataStores();

            // A setting that is missing, unreadable or other than "true" or "false" (any case)
            // counts as false and opens the flyout page.
            if (bool.TryParse(AppSettingsManager.Settings["RequireAuthentication"], out bool requireAuthentication) && requireAuthentication)
            {
                MainPage = new LoginPage();
            }
            else
            {
                MainPage = new FlyoutPageMainPage();
            }          
        }

        private static void RegisterDataStores()
        {
            DependencyService.Register<ChainDataStore>();
            DependencyService.Register<BookSettingDataStore>();
            DependencyService.Register<ValidationDataStore>();
            DependencyService.Register<ScanErrorDataStore>();
            DependencyService.Register<AccountDataStore>();
            DependencyService.Register<ErrorLogDataStore>();
        }

        /// <summary>
        /// The method is async void, so an exception escaping the awaited call would not reach the
        /// caller. CheckPermissions catches everything itself.
        /// </summary>
        protected override async void OnStart()
        {
            await CheckPermissions();
        }

        /// <summary>
        /// This runs again on every resume, so a camera permission revoked while the app was in the
        /// background is requested again.
        /// </summary>
        async Task CheckPermissions()
        {
            try
            {
                if(Device.RuntimePlatform == "Android")
                {
                    Xamarin.Essentials.PermissionStatus androidCameraStatus = await Xamarin.Essentials.Permissions.CheckStatusAsync<Xamarin.Essentials.Permissions.Camera>();

                    if(androidCameraStatus != Xamarin.Essentials.PermissionStatus.Granted)
                    {
                        await Xamarin.Essentials.Permissions.RequestAsync<Xamarin.Essentials.Permissions.Camera>();
                    }            

                    PermissionStatus cameraStatus = await CrossPermissions.Current.CheckPermissionStatusAsync<CameraPermission>();

                    if (cameraStatus != PermissionStatus.Granted)
                    {
                        cameraStatus = await CrossPermissions.Current.RequestPermissionAsync<CameraPermission>();
                    }

                    // The warning appears only for Denied. Any other status that is not Granted
                    // passes without a message.
                    if (cameraStatus == PermissionStatus.Denied)
                    {
                        await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("BookFinder cannot be used without permission to the camera.", "Permission Required");
                    }
                }
            }
            catch (Exception ex)
            {
                await Acr.UserDialogs.UserDialogs.Instance.AlertAsync($"An error occured while requesting the required permissions.  BookFinder cannot continue.", "Permission Error");

                IErrorLogDataStore errorLogDataStore = DependencyService.Get<IErrorLogDataStore>();
                ErrorLog errorLog = new ErrorLog
                {
                    Exception = ex.Message,
                    InnerException = ex.InnerException?.Message,
                    StackTrace = ex.StackTrace,
                    Method = "FieldLinkMobile.App.CheckPermission"
                };

                await errorLogDataStore.LogErrorAsync(errorLog);

                // Closing happens only after the log call is awaited, so the error is written
                // before the app exits.
                DependencyService.Get<ICloseApplication>().CloseApp();
            }


        }

        protected override void OnSleep()
        {
        }

        protected override async void OnResume()
        {
            await CheckPermissions();
        }
    }
}
