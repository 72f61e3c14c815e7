/*
 * DependencyService implementation that creates QR code images, shares images through the Android
 * chooser, decodes QR codes from image files and shrinks large images. Each share path writes a
 * file, turns it into a URI through GetShareableFileUri, and launches an ACTION_SEND chooser. So
 * MainActivity must have been created first. The returned tasks are already complete and do not
 * wait for the user to pick a target.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Net;
using System.IO;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.App;
using BraviVo.Interfaces;
using Xamarin.Essentials;
using Android.Net;
using AndroidX.Core.Content;

[assembly: Xamarin.Forms.Dependency(typeof(BraviVo.Droid.ShareImage))]

namespace BraviVo.Droid
{
	/// <summary>
	/// Although the class derives from Activity, every call goes through MainActivity.ctx or the
	/// application context rather than this instance.
	/// </summary>
	public class ShareImage : Activity, IShareImage
	{
		public Task Share(string qrContent, string message, bool imageHasPriority = false)
		{
			// Builds a 250×250 QR bitmap with no margin around the code.
			ZXing.Mobile.BarcodeWriter writer = new ZXing.Mobile.BarcodeWriter()
			{
				Format = ZXing.BarcodeFormat.QR_CODE,
				Encoder = new ZXing.MultiFormatWriter(),
				Options = new ZXing.Common.EncodingOptions
				{
					Height = 250,
					Width = 250,
					Margin = 0
				}

			};
			var bitMap = writer.Write(qrContent);
			string filePath = "";
			using (MemoryStream memoryStream = new MemoryStream())
			{
				// PNG is lossless, so the quality argument of 1 has no effect on the output.
				bitMap.Compress(Bitmap.CompressFormat.Png, 1, memoryStream);
				// The fixed name means each call replaces the previous QR image in the cache
				// directory.
				filePath = System.IO.Path.Combine(Xamarin.Essentials.FileSystem.CacheDirectory, "qrresult.png");
				if (File.Exists(filePath))
				{
					File.Delete(filePath);
				}
				File.WriteAllBytes(filePath, memoryStream.ToArray());
			}

			var shareableFileUri = GetShareableFileUri(filePath);
			var sharingIntent = new Intent(Android.Content.Intent.ActionSend);
			sharingIntent.SetType("image/png");
			sharingIntent.PutExtra(Intent.ExtraStream, shareableFileUri);
			sharingIntent.PutExtra(Intent.ExtraText, message);
			// The chooser is started with request code 1. MainActivity's OnActivityResult only
			// forwards results to MSAL.
			var intent = Intent.CreateChooser(sharingIntent, "Share via");
			((Android.App.Activity)MainActivity.ctx).StartActivityForResult(intent, 1);

			return Task.FromResult(0);
		}

		/// <summary>
		/// On API 24 and later, it returns a FileProvider content URI whose authority is the
		/// package name plus ".fileprovider". Older versions get a plain file URI.
		/// </summary>
		private static Android.Net.Uri GetShareableFileUri(string filePath)
		{
			Java.IO.File file = new Java.IO.File(filePath);
			if ((int)Build.VERSION.SdkInt >= 24)
				return FileProvider.GetUriForFile(MainActivity.ctx,
				  Xamarin.Essentials.Platform.AppContext.PackageName + ".fileprovider",
				  file);
			return Android.Net.Uri.FromFile(file);
		}
		/// <summary>
		/// Returns a new stream rewound to position 0, which the caller owns and must dispose.
		/// </summary>
		public Stream GetStream(string qrContent)
		{
			ZXing.Mobile.BarcodeWriter writer = new ZXing.Mobile.BarcodeWriter()
			{
				Format = ZXing.BarcodeFormat.QR_CODE,
				Encoder = new ZXing.MultiFormatWriter(),
				Options = new ZXing.Common.EncodingOptions
				{
					Height = 250,
					Width = 250,
					Margin = 0
				}

			};
			var bitMap = writer.Write(qrContent);
			MemoryStream ms = new MemoryStream();
			bitMap.Compress(Bitmap.CompressFormat.Png, 100, ms);
			ms.Position = 0;
			return ms;
		}
		/// <summary>
		/// Downloads the URL synchronously on the calling thread, saves it as tempfile.jpg in the
		/// public Temp folder and shares it. The permission check only starts a request and does
		/// not wait for the answer.
		/// </summary>
		public Task Share(string url)
		{
			CheckAppPermissions();
			Java.IO.File dir = Android.OS.Environment.GetExternalStoragePublicDirectory("Temp");
			if (!File.Exists(dir.Path))
			{
				Directory.CreateDirectory(dir.Path);
			}
			var filePath = System.IO.Path.Combine(dir.Path, "tempfile.jpg");
			File.WriteAllBytes(filePath, GetBytes(url));
			var context = Android.App.Application.Context;
			var shareIntent = new Intent(Android.Content.Intent.ActionSend);
			shareIntent.PutExtra(Android.Content.Intent.ExtraText, "Application Name");
			shareIntent.SetType("image/*");
			shareIntent.PutExtra(Android.Content.Intent.ExtraStream, GetShareableFileUri(filePath));
			// The NewTask flag is required because the chooser is started from the application
			// context rather than from an activity.
			context.StartActivity(Android.Content.Intent.CreateChooser(shareIntent, "Sharing").AddFlags(ActivityFlags.NewTask));
			return Task.FromResult(0);
		}
		/// <summary>
		/// Requests both storage permissions only when both are denied, and returns without waiting
		/// for the result.
		/// </summary>
		private void CheckAppPermissions()
		{
			if ((int)Android.OS.Build.VERSION.SdkInt < 23)
			{
				return;
			}
			else
			{
				if (MainActivity.ctx.PackageManager.CheckPermission(Android.Manifest.Permission.ReadExternalStorage, MainActivity.ctx.PackageName) != Android.Content.PM.Permission.Granted
					&& MainActivity.ctx.PackageManager.CheckPermission(Android.Manifest.Permission.WriteExternalStorage, MainActivity.ctx.PackageName) != Android.Content.PM.Permission.Granted)
				{
					var permissions = new string[] { Android.Manifest.Permission.ReadExternalStorage, Android.Manifest.Permission.WriteExternalStorage };
					((Android.App.Activity)MainActivity.ctx).RequestPermissions(permissions, 1);
					return;
				}
			}
		}
		/// <summary>
		/// Blocks until the whole response is in memory. Network or HTTP errors from WebClient
		/// reach the caller as exceptions.
		/// </summary>
		public static byte[] GetBytes(string url)
		{
			using (WebClient client = new WebClient())
			{

				return client.DownloadData(url);
			}
		}

		/// <summary>
		/// The image is decoded and re-encoded as PNG whatever contentType says. It is written to
		/// the cache directory under fileName, replacing any earlier file of that name.
		/// </summary>
		public Task Share(Stream imgStream, string fileName = "output.png", string contentType = "image/png")
		{

			string filePath = "";
			var bitMap = BitmapFactory.DecodeStream(imgStream);
			using (MemoryStream memoryStream = new MemoryStream())
			{
				bitMap.Compress(Bitmap.CompressFormat.Png, 1, memoryStream);
				filePath = System.IO.Path.Combine(Xamarin.Essentials.FileSystem.CacheDirectory, fileName);
				if (File.Exists(filePath))
				{
					File.Delete(filePath);
				}
				File.WriteAllBytes(filePath, memoryStream.ToArray());
			}

			var shareableFileUri = GetShareableFileUri(filePath);
			var sharingIntent = new Intent(Android.Content.Intent.ActionSend);
			sharingIntent.SetType(contentType);
			sharingIntent.PutExtra(Intent.ExtraStream, shareableFileUri);
			var intent = Intent.CreateChooser(sharingIntent, "Share via");
			((Android.App.Activity)MainActivity.ctx).StartActivityForResult(intent, 1);
			return Task.FromResult(0);
		}

		/// <summary>
		/// Loads the file, converts it to RGB bytes, binarises it with HybridBinarizer and tries
		/// every supported format. A null result gives null.
		/// </summary>
		public string Decode(string filePath)
		{
			var image = BitmapFactory.DecodeFile(filePath);
			ZXing.BinaryBitmap binaryBitmap = new ZXing.BinaryBitmap(new ZXing.Common.HybridBinarizer(new ZXing.RGBLuminanceSource(GetRgbBytes(image), image.Width, image.Height)));
			var result = new ZXing.MultiFormatReader().decode(binaryBitmap);
			return result?.Text;
		}
		/// <summary>
		/// Reads pixels row by row, three bytes per pixel, with alpha dropped. A 250×250 image
		/// yields 187,500 bytes.
		/// </summary>
		private static byte[] GetRgbBytes(Android.Graphics.Bitmap image)
		{
			var bytes = new List<byte>();
			for (int y = 0; y < image.Height; ++y)
			{
				for (int x = 0; x < image.Width; ++x)
				{
					Android.Graphics.Color pixel = new Android.Graphics.Color(image.GetPixel(x, y));
					bytes.AddRange(new byte[] { pixel.R, pixel.G, pixel.B });
				}
			}
			return bytes.ToArray();
		}


		/// <summary>
		/// Loops while the size in KB, by integer division, is over 350. For example, 358,400 bytes
		/// gives 350 and stops, while 359,424 gives 351 and shrinks again. Data already within the
		/// limit is returned without re-encoding.
		/// </summary>
		public MemoryStream ResizeImage(byte[] imageData)
		{
			while ((imageData.Length / 1024) > 350)
			{
				imageData = ResizeImage_Internal(imageData);
			}
			return new System.IO.MemoryStream(imageData);
		}
		private byte[] ResizeImage_Internal(byte[] imageData)
		{
			Android.Graphics.Bitmap originalImage = Android.Graphics.BitmapFactory.DecodeByteArray(imageData, 0, imageData.Length);
			// Each pass cuts width and height to a fifth by integer division, for example
			// 4000×3000 to 800×600, about 1/25 of the pixels. It then re-encodes as JPEG at
			// quality 100.
			Android.Graphics.Bitmap resizedImage = Android.Graphics.Bitmap.CreateScaledBitmap(originalImage, originalImage.Width / 5, originalImage.Height / 5, false);
			using (var ms = new MemoryStream())
			{
				resizedImage.Compress(Android.Graphics.Bitmap.CompressFormat.Jpeg, 100, ms);
				ms.Position = 0;
				return ms.ToArray();
			}
		}
	}
}
