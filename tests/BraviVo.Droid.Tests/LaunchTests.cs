/*
 * Starts the app through Device.Launch, which resets the simulated device and starts the splash
 * activity, then checks what the app records in Host.Shown, what it registers, and how it handles
 * later intents, permission answers and activity results. Because Launch clears Host.Shown, each
 * assertion that follows a Launch sees only that launch's output. Several tests launch more than
 * once to compare device states, so the order of steps inside a test matters.
 */
using System.Collections.Generic;
using System.Linq;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using BraviVo.Interfaces;
using BraviVo.Services;
using Microsoft.Identity.Client;
using Plugin.FirebasePushNotification;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xunit;
using static BraviVo.Droid.Tests.Device;

namespace BraviVo.Droid.Tests
{
	public class LaunchTests
	{
		/// <summary>
		/// With no arguments, Launch means Android Q, a person who grants, Play services present
		/// and no permission held.
		/// </summary>
		[Fact]
		public void Launch_StartsMainActivityWithTheApp_AskingForStorageOnlyWhenNeitherIsHeld()
		{
			var main = Launch();
			// The splash activity must come first and must hand over to MainActivity; only these
			// two intents are shown at launch.
			Assert.Equal(new[] { typeof(SplashScreenActivity), typeof(MainActivity) }, Host.Shown.OfType<Intent>().Select(i => i.Component));
			Assert.IsType<App>(Xamarin.Forms.Application.Current);
			Assert.Same(main, App.ParentWindow);
			Assert.Same(main, AuthService.ParentWindow);
			Assert.Equal(WindowSoftInputModeAdjust.Resize, Xamarin.Forms.Application.Current.On<Xamarin.Forms.PlatformConfiguration.Android>().GetWindowSoftInputModeAdjust());
			// The double cast gives the colour's unsigned ARGB value, so it can be compared with
			// opaque black, 0xff000000.
			Assert.Equal(0xff000000, (uint)(int)main.Window.StatusBarColor);
			// Both storage permissions are asked for in a single request.
			Assert.Contains("MainActivity asks for android.permission.READ_EXTERNAL_STORAGE, android.permission.WRITE_EXTERNAL_STORAGE", Host.Shown);

			// Holding only the write permission is enough: no request of any kind is shown on this
			// second launch.
			Launch(held: Manifest.Permission.WriteExternalStorage);
			Assert.DoesNotContain(Host.Shown, s => s.ToString().Contains("asks for"));
		}

		/// <summary>
		/// Four cases: Success shows no toast; ServiceMissing shows its error text but keeps
		/// running; InternalError reports the device as unsupported and finishes; on KitKat the
		/// check is skipped, so even InternalError has no effect.
		/// </summary>
		[Fact]
		public void PlayServices_MissingShowsTheError_UnsupportedFinishes_OldDevicesSkipTheCheck()
		{
			var main = Launch();
			Assert.Empty(Host.Shown.OfType<Toast>());
			Assert.False(main.IsFinishing);

			main = Launch(playServices: ConnectionResult.ServiceMissing);
			Assert.Equal("SERVICE_MISSING", Assert.Single(Host.Shown.OfType<Toast>()).Text);
			Assert.False(main.IsFinishing);

			main = Launch(playServices: ConnectionResult.InternalError);
			Assert.Equal("This device is not supported", Assert.Single(Host.Shown.OfType<Toast>()).Text);
			Assert.True(main.IsFinishing);

			main = Launch(BuildVersionCodes.Kitkat, playServices: ConnectionResult.InternalError);
			Assert.Empty(Host.Shown.OfType<Toast>());
			Assert.False(main.IsFinishing);
		}

		[Fact]
		public void Push_CreatesTheChannelAndOpensNotificationsAtLaunchAndWhileRunning()
		{
			var opened = new List<object>();
			// The handler is added before Launch so it also sees the notification delivered at
			// launch.
			CrossFirebasePushNotification.Current.OnNotificationOpened += (s, p) => opened.Add(p.Data["contentText"]);
			Launch();
			Assert.Contains(new NotificationChannel("ECPushNotificationChannel", "General", NotificationImportance.Max), Host.Shown);

			Android.App.Application.Context.StartActivity(new Intent(Android.App.Application.Context, typeof(MainActivity)).AddFlags(ActivityFlags.NewTask).PutExtra("contentText", "at launch"));
			var main = (MainActivity)MainActivity.ctx;
			// SingleTop from the running activity must reuse it, so MainActivity.ctx stays the
			// same instance and the second extra still reaches the handler.
			main.StartActivity(new Intent(main, typeof(MainActivity)).AddFlags(ActivityFlags.SingleTop).PutExtra("contentText", "while running"));
			Assert.Same(main, MainActivity.ctx);
			// The order matters: the notification from launch comes before the one delivered while
			// running.
			Assert.Equal(new[] { "at launch", "while running" }, opened);
		}

		[Fact]
		public void PermissionAnswers_ReachCheckPermissionAndEssentials()
		{
			Launch(personGrants: false);
			var check = DependencyService.Get<ICheckFilePermission>();
			Assert.False(check.CheckPermission());
			var denied = Permissions.RequestAsync<Permissions.StorageWrite>();
			// When the person refuses, the request completes at once, within the call, with
			// Denied.
			Assert.True(denied.IsCompleted);
			Assert.Equal(PermissionStatus.Denied, denied.Result);

			PackageManager.PersonGrants = true;
			// The first call after the person starts granting still returns false; only the next
			// call returns true.
			Assert.False(check.CheckPermission());
			Assert.True(check.CheckPermission());
		}

		[Fact]
		public void ActivityResult_ReachesTheSignInContinuation()
		{
			var main = Launch();
			main.StartActivityForResult(new Intent(Intent.ActionView), 7);
			var data = new Intent();
			Host.ReturnResult(Result.Ok, data);
			// The request code 7, the result and the same data intent must all reach the
			// continuation helper unchanged.
			Assert.Equal((7, Result.Ok, data), AuthenticationContinuationHelper.LastArgs);
		}

		[Fact]
		public void DeviceInfoAndPathManager_ReadAndSetTheDevice()
		{
			var main = Launch();
			// The model and Android ID are set after launch, so IDeviceInfo must read them when
			// asked rather than at startup.
			Build.Model = "Nexus 5X";
			Settings.Secure.Values[Settings.Secure.AndroidId] = "3f1c2a9b8e7d6c5b";
			var info = DependencyService.Get<IDeviceInfo>();
			Assert.Equal(("Nexus 5X", "3f1c2a9b8e7d6c5b", "android"), (info.Model, info.UniqueID, info.Platform));

			var path = DependencyService.Get<IPathManager>();
			path.SetLayoutRTL();
			Assert.Equal(LayoutDirection.Rtl, main.Window.DecorView.LayoutDirection);
			path.SetLayoutLTR();
			Assert.Equal(LayoutDirection.Ltr, main.Window.DecorView.LayoutDirection);
		}
	}
}
