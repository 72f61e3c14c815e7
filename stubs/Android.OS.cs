// Stand-in for Android.OS: the device's build (API level, model), its storage and the small OS types the app calls.
using System.Collections.Generic;
using System.IO;
using Android.App;

namespace Android.OS
{
	public class Bundle : Dictionary<string, object> { }

	public enum BuildVersionCodes { Kitkat = 19, Q = 29 }

	public static class Build
	{
		public static string Model { get; set; } = "Android SDK built for x86_64";

		public static class VERSION
		{
			public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.Q;
		}
	}

	public static class StrictMode
	{
		public static void SetVmPolicy(VmPolicy policy) { }

		public class VmPolicy
		{
			public class Builder
			{
				public VmPolicy Build() => new VmPolicy();
			}
		}
	}

	/// <summary>
	/// The device's shared storage, a folder under Host.Root.
	/// </summary>
	public static class Environment
	{
		public const string DirectoryDownloads = "Download";
		public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(Path.Combine(Host.Root, "sdcard"));
		public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new Java.IO.File(ExternalStorageDirectory.Path, type);
	}

	public class CancellationSignal
	{
		public bool IsCanceled { get; private set; }
		public void Cancel() => IsCanceled = true;
	}

	public class ParcelFileDescriptor
	{
		internal ParcelFileDescriptor(string path) { FileDescriptor = new Java.IO.FileDescriptor(path); }
		public Java.IO.FileDescriptor FileDescriptor { get; }
	}
}
