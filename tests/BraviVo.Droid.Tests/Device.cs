using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common;
using Android.OS;
using Android.Print;
using BraviVo.Droid;
using Xunit;

// The tests share the device, Application.Current and DependencyService.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BraviVo.Droid.Tests
{
	static class Device
	{
		/// <summary>
		/// Sets the device's state, then starts the app as the launcher does; returns the running MainActivity.
		/// </summary>
		public static MainActivity Launch(BuildVersionCodes sdk = BuildVersionCodes.Q, bool personGrants = true, int playServices = ConnectionResult.Success, params string[] held)
		{
			Host.Shown.Clear();
			Build.VERSION.SdkInt = sdk;
			PackageManager.PersonGrants = personGrants;
			PackageManager.Granted.Clear();
			PackageManager.Granted.UnionWith(held);
			GoogleApiAvailability.Instance.Status = playServices;
			PrintManager.PersonCancels = false;
			Application.Context.StartActivity(new Intent(Application.Context, typeof(SplashScreenActivity)).AddFlags(ActivityFlags.NewTask));
			return (MainActivity)MainActivity.ctx;
		}

		public static Intent Chooser() => Host.Shown.OfType<Intent>().Last();
		public static Intent Shared() => (Intent)Chooser().Extras[Intent.ExtraIntent];
	}
}
