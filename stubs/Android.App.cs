// Stand-in for the Android device and its activities (Android.App): it starts activities, answers permission requests and shows what the device shows.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;

namespace Android.App
{
	/// <summary>
	/// The device: what it shows is printed and kept in Shown; the app's storage lives under Root.
	/// </summary>
	public static class Host
	{
		public static readonly List<object> Shown = new List<object>();
		public static string Root { get; } = Path.Combine(Path.GetTempPath(), "android");
		internal static Activity Top;
		internal static (Activity Caller, int RequestCode) ForResult;

		static Host()
		{
			// Personal and MyDocuments, HOME's Documents folder here, are the app's files folder, as on a device.
			var home = Path.Combine(Root, "data");
			Directory.CreateDirectory(Path.Combine(home, "Documents"));
			System.Environment.SetEnvironmentVariable("HOME", home);
		}

		public static void Show(object what)
		{
			Console.WriteLine(what);
			Shown.Add(what);
		}

		/// <summary>
		/// The activity that was started for result finishes with this result.
		/// </summary>
		public static void ReturnResult(Result resultCode, Intent data) => ForResult.Caller.OnActivityResult(ForResult.RequestCode, resultCode, data);
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public bool MainLauncher { get; set; }
		public bool NoHistory { get; set; }
		public ConfigChanges ConfigurationChanges { get; set; }
	}

	public class Application : Context
	{
		public static Context Context { get; } = new Application();
	}

	public class Activity : Context
	{
		public Window Window { get; } = new Window();
		public Intent Intent { get; internal set; }
		public ActionBar ActionBar { get; } = new ActionBar();
		public bool IsFinishing { get; private set; }

		protected internal virtual void OnCreate(Bundle savedInstanceState) { }
		protected internal virtual void OnNewIntent(Intent intent) { }
		protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
		public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }

		public void Finish() => IsFinishing = true;

		public void StartActivityForResult(Intent intent, int requestCode)
		{
			Host.ForResult = (this, requestCode);
			StartActivity(intent);
		}

		/// <summary>
		/// The device's person answers at once: grants when PackageManager.PersonGrants, else denies.
		/// </summary>
		public void RequestPermissions(string[] permissions, int requestCode)
		{
			Host.Show($"{GetType().Name} asks for {string.Join(", ", permissions)}");
			if (PackageManager.PersonGrants)
				PackageManager.Granted.UnionWith(permissions);
			OnRequestPermissionsResult(requestCode, permissions, Array.ConvertAll(permissions, p => PackageManager.CheckPermission(p, PackageName)));
		}
	}

	public class ActionBar
	{
		public Drawable Background { get; private set; }
		public void SetBackgroundDrawable(Drawable d) => Background = d;
	}

	public enum Result { Canceled = 0, Ok = -1 }
	public enum NotificationImportance { Default = 3, Max = 5 }
	public record NotificationChannel(string Id, string Name, NotificationImportance Importance);
}
