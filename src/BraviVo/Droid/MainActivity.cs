/*
 * Main Xamarin.Forms activity, started by the splash screen, that initialises the plugins and the
 * Forms app, styles the window, and forwards permission, activity-result and new-intent callbacks
 * to the libraries that need them. OnCreate publishes the activity and its window through static
 * properties that other Android services read, so those services only work after it has run.
 * Storage permission is requested at startup and again through CheckAppPermissions. Push
 * notifications and the Play Services check run at the end of OnCreate, and only on API 21 or
 * later.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Gms.Common;
using System.Globalization;
using Xamarin.Essentials;
using Plugin.Fingerprint;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using BraviVo.Services;
using Rg.Plugins.Popup;
using Android.Graphics;
using ZXing.Net.Mobile.Android;
using Microsoft.Identity.Client;
using Android.Provider;
using AndroidX.Core.Content;
using AndroidX.Core.App;
using Android;
using Plugin.CurrentActivity;
using Plugin.FirebasePushNotification;

namespace BraviVo.Droid
{
    [Activity(
      Label = "Golden Money",
      Icon = "@mipmap/ic_launcher",
      Theme = "@style/MainTheme",
      MainLauncher = false,
      ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : FormsAppCompatActivity
    {
        /// <summary>
        /// Static handles to the latest created activity and its window. ShareImage and
        /// PathManager_ANDROID read them, and each OnCreate overwrites them.
        /// </summary>
        public static Context ctx { get; set; }
        public static Window _window { get; set; }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            ctx = this;
            _window = Window;
            // A request is made only when both read and write storage are denied; if either is
            // granted, nothing is asked. Request code 1 comes back through
            // OnRequestPermissionsResult.
            if ((int)Build.VERSION.SdkInt >= 23 && ContextCompat.CheckSelfPermission(this, Manifest.Permission.ReadExternalStorage) != Permission.Granted && ContextCompat.CheckSelfPermission(this, Manifest.Permission.WriteExternalStorage) != Permission.Granted)
            {
                var permissions = new string[] { Manifest.Permission.ReadExternalStorage, Manifest.Permission.WriteExternalStorage };
                ActivityCompat.RequestPermissions(this, permissions, 1);
            }

            // Both layout resources must be assigned before base.OnCreate, which uses them.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(savedInstanceState);

            Popup.Init(this);
            // CrossCurrentActivity is initialised before the fingerprint resolver and AuthService
            // read its Activity below.
            CrossCurrentActivity.Current.Init(this, savedInstanceState);
            dateFix();
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            CrossFingerprint.SetCurrentActivityResolver(() => CrossCurrentActivity.Current.Activity);
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            ZXing.Net.Mobile.Forms.Android.Platform.Init();
            // The status bar is set to #005c97 here. On API 21 and later it is replaced by opaque
            // black further down.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 21) Window.SetStatusBarColor(Android.Graphics.Color.ParseColor("#005c97"));
            Plugin.CrossPlatformTintedImage.Android.TintedImageRenderer.Init();
            AuthService.ParentWindow = CrossCurrentActivity.Current.Activity;

            // Installs a VM policy with no checks enabled, replacing any earlier StrictMode VM
            // policy for the process.
            var builder = new StrictMode.VmPolicy.Builder();
            StrictMode.SetVmPolicy(builder.Build());

            Xamarin.Forms.Svg.Droid.SvgImage.Init(this);
            LoadApplication(new App());
            // App.ParentWindow holds this activity so CheckFilePermission can cast it back and
            // call CheckAppPermissions.
            App.ParentWindow = this;
            // Resize makes the window shrink when the soft keyboard opens, instead of panning the
            // content.
            Xamarin.Forms.Application.Current.On<Xamarin.Forms.PlatformConfiguration.Android>().UseWindowSoftInputModeAdjust(Xamarin.Forms.PlatformConfiguration.AndroidSpecific.WindowSoftInputModeAdjust.Resize);
            // Below API 21, the status bar changes, the Play Services check and the push setup are
            // all skipped.
            if ((int)Android.OS.Build.VERSION.SdkInt < 21) return;

            Window.DecorView.SystemUiVisibility = (StatusBarVisibility)SystemUiFlags.Visible;
            // Sets the private _statusBarHeight field of FormsAppCompatActivity to 0 by
            // reflection. If the field is not found, the null-conditional makes this do nothing.
            typeof(FormsAppCompatActivity).GetField("_statusBarHeight", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.SetValue(this, 0);
            Window.SetStatusBarColor(new Android.Graphics.Color(0, 0, 0, 255));
            // The return value is not used. Even after the method finishes the activity on an
            // unresolvable error, SetupFCM still runs.
            IsPlayServicesAvailable();
            SetupFCM();
        }

        /// <summary>
        /// Returns true only on ConnectionResult.Success. A user-resolvable error shows the
        /// system's error text in a toast; any other error shows a fixed message and finishes the
        /// activity. Both error paths return false.
        /// </summary>
        public bool IsPlayServicesAvailable()
        {
            int resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            if (resultCode != ConnectionResult.Success)
            {
                if (GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                    Toast.MakeText(this, GoogleApiAvailability.Instance.GetErrorString(resultCode), ToastLength.Long).Show();
                else
                {
                    Toast.MakeText(this, "This device is not supported", ToastLength.Long).Show();
                    Finish();
                }
                return false;
            }
            else
                return true;
        }

        private void SetupFCM()
        {

            // Channel settings are applied only on API 26 and later, where notification channels
            // exist. Initialize runs on every version.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 26)
            {
                FirebasePushNotificationManager.DefaultNotificationChannelId = "ECPushNotificationChannel";
                FirebasePushNotificationManager.DefaultNotificationChannelName = "General";
                FirebasePushNotificationManager.IconResource = Resource.Drawable.notification_logo;
                FirebasePushNotificationManager.Color = Android.Graphics.Color.Rgb(0, 71, 204);
                // These properties give the payload keys the plugin reads for a notification's
                // title and body text.
                FirebasePushNotificationManager.NotificationContentTitleKey = "Obj_Notify_ID_Translate";
                FirebasePushNotificationManager.NotificationContentTextKey = "contentText";
                FirebasePushNotificationManager.DefaultNotificationChannelImportance = NotificationImportance.Max;
            }
            FirebasePushNotificationManager.Initialize(this, false, true, true);

            // The handler is empty, so a received notification triggers no app code here.
            CrossFirebasePushNotification.Current.OnNotificationReceived += (s, p) =>
            {
            };
            // Hands the launching intent to the plugin so a notification that started the activity
            // is processed.
            FirebasePushNotificationManager.ProcessIntent(this, Intent, true);
        }

		protected override void OnNewIntent(Intent intent)
		{
            base.OnNewIntent(intent);
            // A notification tapped while the activity already exists arrives here instead of in
            // OnCreate, so it is processed the same way.
            FirebasePushNotificationManager.ProcessIntent(this, intent, true);
		}

		/// <summary>
		/// Constructs one instance of each calendar so they are initialised at startup; the
		/// instances themselves are discarded.
		/// </summary>
		static void dateFix()
        {
            //Fix Calendar initializing
            new GregorianCalendar();
            new PersianCalendar();
            new UmAlQuraCalendar();
            new ThaiBuddhistCalendar();
        }

        /// <summary>
        /// Forwards the result to Xamarin.Essentials first, then PermissionsHandler, then the base
        /// class.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            global::Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            PermissionsHandler.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Hands the result to MSAL so an interactive sign-in started from this activity can
            // continue.
            AuthenticationContinuationHelper.SetAuthenticationContinuationEventArgs(requestCode, resultCode, data);
        }
        /// <summary>
        /// Returns true below API 23 or when either storage permission is granted. Otherwise it
        /// starts a request with code 0 and returns false at once, without waiting for the user's
        /// answer.
        /// </summary>
        public bool CheckAppPermissions()
        {
            if ((int)Build.VERSION.SdkInt < 23)
            {
                return true;
            }
            else
            {
                if (ContextCompat.CheckSelfPermission(this, Manifest.Permission.WriteExternalStorage) != Android.Content.PM.Permission.Granted
                    && ContextCompat.CheckSelfPermission(this, Manifest.Permission.ReadExternalStorage) != Android.Content.PM.Permission.Granted)
                {
                    var permissions = new string[] { Manifest.Permission.ReadExternalStorage, Manifest.Permission.WriteExternalStorage };
                    ActivityCompat.RequestPermissions(this, permissions, 0);
                    return false;
                }
                return true;
            }
        }
    }
}
