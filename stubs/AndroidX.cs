// Stand-in for AndroidX Core: ContextCompat and ActivityCompat over the device's permissions, and FileProvider, which maps files to content URIs by the app's manifest.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Java.Lang;
using Environment = System.Environment;

namespace AndroidX.Core.Content
{
	public static class ContextCompat
	{
		public static Permission CheckSelfPermission(Context context, string permission) => context.PackageManager.CheckPermission(permission, context.PackageName);
	}

	public static class FileProvider
	{
		static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

		/// <summary>
		/// content://authority/name/relative-path, for the manifest's provider with that authority and
		/// the first root of its paths resource that holds the file.
		/// </summary>
		public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
		{
			var provider = Context.Manifest.Descendants("provider").FirstOrDefault(p => (string)p.Attribute(android + "authorities") == authority)
				?? throw new IllegalArgumentException("Couldn't find meta-data for provider with authority " + authority);
			var paths = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "res", ((string)provider.Element("meta-data").Attribute(android + "resource")).Substring(1) + ".xml"));
			var path = file.AbsolutePath;
			foreach (var root in paths.Root.Elements())
			{
				var top = root.Name.LocalName switch
				{
					"external-path" => Android.OS.Environment.ExternalStorageDirectory.Path,
					"files-path" => Environment.GetFolderPath(Environment.SpecialFolder.Personal),
					_ => Xamarin.Essentials.FileSystem.CacheDirectory,
				};
				var dir = Path.GetFullPath(Path.Combine(top, (string)root.Attribute("path")));
				if (path.StartsWith(dir + "/"))
					return Android.Net.Uri.Parse($"content://{authority}/{root.Attribute("name").Value}/{Path.GetRelativePath(dir, path)}");
			}
			throw new IllegalArgumentException("Failed to find configured root that contains " + path);
		}
	}
}

namespace AndroidX.Core.App
{
	public static class ActivityCompat
	{
		public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);
	}
}
