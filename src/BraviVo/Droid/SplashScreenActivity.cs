/*
 * Launcher activity that shows the splash theme full screen and immediately starts MainActivity.
 * NoHistory drops it from the back stack once it is left, so Back never returns to it.
 */
using Android.App;
using Android.OS;
using Android.Content.PM;
using Xamarin.Forms;

namespace BraviVo.Droid
{
    [Activity(Theme = "@style/MainThemeSplash", MainLauncher = true, NoHistory = true, Icon = "@mipmap/ic_launcher")]
    public class SplashScreenActivity : Activity
    {

        protected override void OnCreate(Bundle bundle)
        {
			// XOR toggles the two layout flags, so they end up set only if they were clear before.
			Window.DecorView.SystemUiVisibility ^= (Android.Views.StatusBarVisibility)(Android.Views.SystemUiFlags.LayoutStable | Android.Views.SystemUiFlags.LayoutFullscreen);
			Window.AddFlags(Android.Views.WindowManagerFlags.DrawsSystemBarBackgrounds);
			Window.SetFlags(Android.Views.WindowManagerFlags.Fullscreen, Android.Views.WindowManagerFlags.Fullscreen);
			base.OnCreate(bundle);
			StartActivity(typeof(MainActivity));
        }
    }
}
