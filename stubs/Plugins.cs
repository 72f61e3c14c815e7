// Stand-ins for plug-in initialisers whose features nothing here uses (Rg.Plugins.Popup, Plugin.Fingerprint, ZXing.Net.Mobile, TintedImage, Svg, Xamarin.CommunityToolkit): each does nothing.
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace Rg.Plugins.Popup
{
	public static class Popup
	{
		public static void Init(Context context) { }
	}
}

namespace Plugin.Fingerprint
{
	public static class CrossFingerprint
	{
		/// <summary>
		/// The resolver is discarded; the real plugin keeps it to find the activity for its
		/// fingerprint dialog.
		/// </summary>
		public static void SetCurrentActivityResolver(Func<Activity> resolver) { }
	}
}

namespace ZXing.Net.Mobile.Forms.Android
{
	public static class Platform
	{
		public static void Init() { }
	}
}

namespace ZXing.Net.Mobile.Android
{
	public static class PermissionsHandler
	{
		public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
	}
}

namespace Plugin.CrossPlatformTintedImage.Android
{
	public static class TintedImageRenderer
	{
		public static void Init() { }
	}
}

namespace Xamarin.Forms.Svg.Droid
{
	public static class SvgImage
	{
		public static void Init(Context context) { }
	}
}

namespace Xamarin.CommunityToolkit.Helpers
{
	public static class XCT
	{
		public static void Init() { }
	}
}
