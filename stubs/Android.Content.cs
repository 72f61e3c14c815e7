// Stand-in for Android's contexts, intents and package manager (Android.Content, Android.Content.PM, Android.Content.Res, Android.Net, Android.Webkit, Android.Provider, android.Manifest).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Print;
using Uri = Android.Net.Uri;

namespace Android.Content
{
	public class Context
	{
		public const string PrintService = "print";
		/// <summary>
		/// The app's AndroidManifest.xml, as the APK carries it.
		/// </summary>
		internal static readonly XDocument Manifest = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml"));

		public string PackageName => (string)Manifest.Root.Attribute("package");
		public ContentResolver ContentResolver { get; } = new ContentResolver();
		readonly PackageManager packageManager = new PackageManager();
		/// <summary>
		/// An activity that the device did not start has no base context, so Android throws here.
		/// </summary>
		public PackageManager PackageManager => this is Activity { Intent: null } ? throw new Java.Lang.Exception("Attempt to invoke virtual method 'getPackageManager()' on a null object reference") : packageManager;

		/// <summary>
		/// Only "print" gives a service, a new PrintManager each time; Android returns a manager
		/// for each system service name.
		/// </summary>
		public object GetSystemService(string name) => name == PrintService ? new PrintManager() : null;

		public void StartActivity(Type type) => StartActivity(new Intent(this, type));

		/// <summary>
		/// Delivers a SingleTop intent for the running activity to its OnNewIntent; otherwise shows the
		/// intent and, when it names an activity, creates that activity and runs its OnCreate.
		/// Outside an activity the intent must ask for a new task, as Android requires.
		/// </summary>
		public void StartActivity(Intent intent)
		{
			if (!(this is Activity) && !intent.Flags.HasFlag(ActivityFlags.NewTask))
				throw new Java.Lang.Exception("Calling startActivity() from outside of an Activity context requires the FLAG_ACTIVITY_NEW_TASK flag.");
			if (intent.Flags.HasFlag(ActivityFlags.SingleTop) && Host.Top?.GetType() == intent.Component)
			{
				Host.Top.OnNewIntent(intent);
				return;
			}
			Host.Show(intent);
			// An implicit intent is only shown; Android resolves it to a matching activity, or
			// throws ActivityNotFoundException when none matches.
			if (intent.Component == null)
				return;
			var activity = (Activity)Activator.CreateInstance(intent.Component);
			activity.Intent = intent;
			Host.Top = activity;
			// OnCreate runs before StartActivity returns, with no later lifecycle calls; Android
			// creates the activity afterwards on the main thread.
			activity.OnCreate(null);
		}
	}

	public class ContentResolver { }

	public class Intent
	{
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionChooser = "android.intent.action.CHOOSER";
		public const string ExtraStream = "android.intent.extra.STREAM";
		public const string ExtraText = "android.intent.extra.TEXT";
		public const string ExtraSubject = "android.intent.extra.SUBJECT";
		public const string ExtraIntent = "android.intent.extra.INTENT";
		public const string ExtraTitle = "android.intent.extra.TITLE";

		public Intent() { }
		public Intent(string action) { Action = action; }
		public Intent(Context packageContext, System.Type type) { Component = type; }

		public string Action { get; private set; }
		public string Type { get; private set; }
		public Uri Data { get; private set; }
		public ActivityFlags Flags { get; private set; }
		public System.Type Component { get; }
		public Bundle Extras { get; } = new Bundle();

		public Intent PutExtra(string name, object value) { Extras[name] = value; return this; }
		public Intent SetType(string type) { Type = type; return this; }
		public Intent SetAction(string action) { Action = action; return this; }
		public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
		public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
		public Intent SetDataAndType(Uri data, string type) { Data = data; Type = type; return this; }

		public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser).PutExtra(ExtraIntent, target).PutExtra(ExtraTitle, title);

		public override string ToString() => $"Intent {{ act={Action} typ={Type} dat={Data} flg=0x{(int)Flags:x} cmp={Component?.Name} {string.Join(" ", Extras.Select(e => $"{e.Key}={e.Value}"))} }}";
	}

	[Flags]
	public enum ActivityFlags { GrantReadUriPermission = 1, ClearTop = 0x4000000, NewTask = 0x10000000, SingleTop = 0x20000000 }
}

namespace Android.Content.PM
{
	public enum Permission { Granted = 0, Denied = -1 }

	[Flags]
	public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }

	public class PackageManager
	{
		/// <summary>
		/// The permissions the device holds for the app, and whether its person grants a request.
		/// </summary>
		public static readonly HashSet<string> Granted = new HashSet<string>();
		public static bool PersonGrants { get; set; } = true;

		/// <summary>
		/// The package name is ignored: one static set of grants serves every package and every
		/// PackageManager.
		/// </summary>
		public Permission CheckPermission(string permName, string packageName) => Granted.Contains(permName) ? Permission.Granted : Permission.Denied;
	}
}

namespace Android.Content.Res
{
	public class ColorStateList
	{
		public Color DefaultColor { get; private set; }
		public static ColorStateList ValueOf(Color color) => new ColorStateList { DefaultColor = color };
	}
}

namespace Android.Net
{
	public class Uri
	{
		readonly string uri;
		Uri(string uri) { this.uri = uri; }
		public static Uri Parse(string uriString) => new Uri(uriString);
		public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);
		public override string ToString() => uri;
	}
}

namespace Android.Webkit
{
	public class MimeTypeMap
	{
		/// <summary>
		/// Only these three extensions are known; any other gives null, though Android knows many
		/// more.
		/// </summary>
		static readonly Dictionary<string, string> types = new Dictionary<string, string> { ["pdf"] = "application/pdf", ["png"] = "image/png", ["jpg"] = "image/jpeg" };
		public static MimeTypeMap Singleton { get; } = new MimeTypeMap();
		public string GetMimeTypeFromExtension(string extension) => types.GetValueOrDefault(extension);
	}
}

namespace Android.Provider
{
	public static class Settings
	{
		public static class Secure
		{
			public const string AndroidId = "android_id";
			/// <summary>
			/// The device's secure settings.
			/// </summary>
			public static readonly Dictionary<string, string> Values = new Dictionary<string, string> { [AndroidId] = Guid.NewGuid().ToString("N").Substring(0, 16) };
			public static string GetString(ContentResolver resolver, string name) => Values.GetValueOrDefault(name);
		}
	}
}

namespace Android
{
	public static class Manifest
	{
		public static class Permission
		{
			public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
			public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
		}
	}
}
