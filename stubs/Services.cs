// Stand-ins for the device's services: Google Play Services availability, Firebase push notifications and MSAL's sign-in continuation.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;

namespace Android.Gms.Common
{
	public static class ConnectionResult
	{
		public const int Success = 0;
		public const int ServiceMissing = 1;
		public const int InternalError = 8;
	}

	public class GoogleApiAvailability
	{
		public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

		/// <summary>
		/// The device's Play Services state: ConnectionResult.Success when they are present.
		/// </summary>
		public int Status { get; set; }

		/// <summary>
		/// Gives the settable Status, which starts at 0, Success; the real call inspects the
		/// installed Play Services.
		/// </summary>
		public int IsGooglePlayServicesAvailable(Context context) => Status;
		public bool IsUserResolvableError(int errorCode) => errorCode is 1 or 2 or 3 or 9;

		public string GetErrorString(int errorCode) => errorCode switch
		{
			0 => "SUCCESS",
			1 => "SERVICE_MISSING",
			2 => "SERVICE_VERSION_UPDATE_REQUIRED",
			3 => "SERVICE_DISABLED",
			8 => "INTERNAL_ERROR",
			9 => "SERVICE_INVALID",
			_ => $"UNKNOWN_ERROR_CODE({errorCode})",
		};
	}
}

namespace Plugin.FirebasePushNotification
{
	public static class FirebasePushNotificationManager
	{
		public static string DefaultNotificationChannelId { get; set; } = "FirebasePushNotificationChannel";
		public static string DefaultNotificationChannelName { get; set; } = "General";
		public static NotificationImportance DefaultNotificationChannelImportance { get; set; } = NotificationImportance.Default;
		public static int IconResource { get; set; }
		public static Color Color { get; set; }
		public static string NotificationContentTitleKey { get; set; }
		public static string NotificationContentTextKey { get; set; }

		/// <summary>
		/// Creates the default channel from the settings when asked, from API 26.
		/// </summary>
		public static void Initialize(Context context, bool resetToken, bool createDefaultNotificationChannel = true, bool autoRegistration = true)
		{
			// resetToken and autoRegistration are ignored and no token is fetched; only the
			// channel is created, from API 26 as on Android.
			if (createDefaultNotificationChannel && (int)Build.VERSION.SdkInt >= 26)
				Host.Show(new NotificationChannel(DefaultNotificationChannelId, DefaultNotificationChannelName, DefaultNotificationChannelImportance));
		}

		/// <summary>
		/// An intent that carries notification data opens that notification.
		/// </summary>
		public static void ProcessIntent(Activity activity, Intent intent, bool enableDelayedResponse = true)
		{
			if (intent?.Extras.Count > 0)
				CrossFirebasePushNotification.Current.Opened(intent.Extras);
		}
	}

	public class CrossFirebasePushNotification
	{
		public static CrossFirebasePushNotification Current { get; } = new CrossFirebasePushNotification();
		/// <summary>
		/// Nothing in this stub ever raises this event.
		/// </summary>
		public event EventHandler<FirebasePushNotificationDataEventArgs> OnNotificationReceived;
		public event EventHandler<FirebasePushNotificationDataEventArgs> OnNotificationOpened;
		internal void Opened(IDictionary<string, object> data) => OnNotificationOpened?.Invoke(this, new FirebasePushNotificationDataEventArgs(data));
	}

	public record FirebasePushNotificationDataEventArgs(IDictionary<string, object> Data);
}

namespace Microsoft.Identity.Client
{
	public static class AuthenticationContinuationHelper
	{
		/// <summary>
		/// The result that resumes an interactive sign-in.
		/// </summary>
		public static (int RequestCode, Result ResultCode, Intent Data)? LastArgs { get; private set; }

		public static void SetAuthenticationContinuationEventArgs(int requestCode, Result resultCode, Intent data) => LastArgs = (requestCode, resultCode, data);
	}
}
