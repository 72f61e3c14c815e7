// Stand-in for the Android part of Xamarin.Essentials: Platform, FileSystem.CacheDirectory and the storage Permissions, over the device.
using System;
using System.IO;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using AndroidX.Core.App;
using AndroidX.Core.Content;

namespace Xamarin.Essentials
{
	public static class Platform
	{
		public static Activity CurrentActivity { get; private set; }
		public static Context AppContext => Application.Context;
		public static void Init(Activity activity, Bundle bundle) => CurrentActivity = activity;

		/// <summary>
		/// Completes the pending Permissions.RequestAsync with the answer.
		/// </summary>
		public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) =>
			Permissions.Pending?.TrySetResult(Array.TrueForAll(grantResults, r => r == Permission.Granted) ? PermissionStatus.Granted : PermissionStatus.Denied);
	}

	public static class FileSystem
	{
		/// <summary>
		/// Gives a folder named cache under Host.Root, created on every read, where
		/// Xamarin.Essentials gives the app's own Android cache directory.
		/// </summary>
		public static string CacheDirectory => Directory.CreateDirectory(Path.Combine(Host.Root, "cache")).FullName;
	}

	/// <summary>
	/// Only two values here; the Xamarin.Essentials enum has more, such as Unknown and Restricted,
	/// which this stub never returns.
	/// </summary>
	public enum PermissionStatus { Denied, Granted }

	public static class Permissions
	{
		internal static TaskCompletionSource<PermissionStatus> Pending;

		public static Task<PermissionStatus> CheckStatusAsync<T>() where T : BasePlatformPermission, new() => Task.FromResult(new T().Status);

		/// <summary>
		/// Asks the current activity's person when the permission is not held, and completes with the answer.
		/// </summary>
		public static Task<PermissionStatus> RequestAsync<T>() where T : BasePlatformPermission, new()
		{
			var permission = new T();
			if (permission.Status == PermissionStatus.Granted)
				return Task.FromResult(PermissionStatus.Granted);
			Pending = new TaskCompletionSource<PermissionStatus>();
			ActivityCompat.RequestPermissions(Platform.CurrentActivity, permission.Names, 21);
			return Pending.Task;
		}

		public class BasePlatformPermission
		{
			internal readonly string[] Names;
			protected BasePlatformPermission(params string[] names) { Names = names; }
			internal PermissionStatus Status => Array.TrueForAll(Names, n => ContextCompat.CheckSelfPermission(Platform.AppContext, n) == Permission.Granted) ? PermissionStatus.Granted : PermissionStatus.Denied;
		}

		public class StorageRead : BasePlatformPermission
		{
			public StorageRead() : base(Manifest.Permission.ReadExternalStorage) { }
		}

		public class StorageWrite : BasePlatformPermission
		{
			public StorageWrite() : base(Manifest.Permission.WriteExternalStorage) { }
		}
	}
}
