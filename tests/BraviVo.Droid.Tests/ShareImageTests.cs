/*
 * Gets IShareImage after a launch and checks QR encoding and decoding, the files written to the
 * cache or public storage, the fileprovider URIs shared and image resizing. The test images are
 * random noise built by Image, so they hold no code and compress poorly.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using BraviVo.Interfaces;
using Java.Lang;
using SkiaSharp;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using static BraviVo.Droid.Tests.Device;

namespace BraviVo.Droid.Tests
{
	public class ShareImageTests
	{
		/// <summary>
		/// The seed 1 gives the same pixels on every run, and OR-ing 0xff000000 makes each pixel
		/// opaque. Index i maps to column i % width and row i / width: with width 8, i = 10 gives
		/// (2, 1).
		/// </summary>
		static byte[] Image(int width, int height, SKEncodedImageFormat format)
		{
			var random = new Random(1);
			using var bitmap = new SKBitmap(width, height);
			for (int i = 0; i < width * height; i++)
				bitmap.SetPixel(i % width, i / width, new SKColor((uint)random.Next() | 0xff000000));
			using var data = bitmap.Encode(format, 100);
			return data.ToArray();
		}

		/// <summary>
		/// A PNG ends with the IEND chunk: its 4-byte type, then a 4-byte CRC. Its type therefore
		/// starts 8 bytes from the end, and the check fails on a truncated file.
		/// </summary>
		static void AssertWholePng(byte[] png) => Assert.Equal("IEND", Encoding.ASCII.GetString(png, png.Length - 8, 4));

		[Fact]
		public async Task ShareQr_WritesTheCodeAndSharesItWithTheMessage()
		{
			Launch();
			var share = DependencyService.Get<IShareImage>();
			await share.Share("PAY:42", "Scan to pay");
			var file = System.IO.Path.Combine(FileSystem.CacheDirectory, "qrresult.png");
			AssertWholePng(File.ReadAllBytes(file));
			// Decoding the written file must give back the exact text that was encoded.
			Assert.Equal("PAY:42", share.Decode(file));
			var send = Shared();
			Assert.Equal((Intent.ActionSend, "image/png", "Scan to pay"), (send.Action, send.Type, send.Extras[Intent.ExtraText]));
			Assert.Equal("content://com.zalrorio.myapp.fileprovider/cache/qrresult.png", send.Extras[Intent.ExtraStream].ToString());
		}

		[Fact]
		public void GetStream_GivesA250PngOfTheCode()
		{
			Launch();
			var share = DependencyService.Get<IShareImage>();
			using var png = share.GetStream("hello");
			// The stream comes back rewound to 0, so callers can read it without seeking.
			Assert.Equal(0, png.Position);
			var file = System.IO.Path.Combine(FileSystem.CacheDirectory, "stream.png");
			using (var copy = File.Create(file))
				png.CopyTo(copy);
			var bitmap = BitmapFactory.DecodeFile(file);
			Assert.Equal((250, 250), (bitmap.Width, bitmap.Height));
			Assert.Equal("hello", share.Decode(file));
		}

		[Fact]
		public async Task ShareUrl_DownloadsToPublicStorageAndSharesTheFile()
		{
			Launch();
			var source = System.IO.Path.Combine(FileSystem.CacheDirectory, "remote.jpg");
			var bytes = Image(8, 8, SKEncodedImageFormat.Jpeg);
			File.WriteAllBytes(source, bytes);
			// Whatever the source file's name, the download is saved as tempfile.jpg in public
			// Temp and shared from there.
			await DependencyService.Get<IShareImage>().Share("file://" + source);
			var target = System.IO.Path.Combine(Android.OS.Environment.GetExternalStoragePublicDirectory("Temp").Path, "tempfile.jpg");
			Assert.Equal(bytes, File.ReadAllBytes(target));
			Assert.Equal("content://com.zalrorio.myapp.fileprovider/external/Temp/tempfile.jpg", Shared().Extras[Intent.ExtraStream].ToString());
		}

		[Fact]
		public async Task ShareStream_ReencodesAsPngUnderTheName()
		{
			Launch();
			// The JPEG stream is written as PNG under the given name, but the share keeps the mime
			// type that was passed in.
			await DependencyService.Get<IShareImage>().Share(new MemoryStream(Image(30, 20, SKEncodedImageFormat.Jpeg)), "photo.png", "image/jpeg");
			var png = File.ReadAllBytes(System.IO.Path.Combine(FileSystem.CacheDirectory, "photo.png"));
			AssertWholePng(png);
			// A width of 30 shows that re-encoding keeps the pixel size.
			Assert.Equal(30, BitmapFactory.DecodeByteArray(png, 0, png.Length).Width);
			Assert.Equal(("image/jpeg", "content://com.zalrorio.myapp.fileprovider/cache/photo.png"), (Shared().Type, Shared().Extras[Intent.ExtraStream].ToString()));
		}

		[Fact]
		public void Decode_AnImageWithoutACodeGivesNull()
		{
			Launch();
			var file = System.IO.Path.Combine(FileSystem.CacheDirectory, "noise.png");
			File.WriteAllBytes(file, Image(40, 40, SKEncodedImageFormat.Png));
			Assert.Null(DependencyService.Get<IShareImage>().Decode(file));
		}

		[Fact]
		public void ResizeImage_DividesSidesBy5UntilAt350KiB()
		{
			Launch();
			var share = DependencyService.Get<IShareImage>();
			var large = Image(600, 600, SKEncodedImageFormat.Jpeg);
			// At quality 100, 600×600 noise exceeds 351 × 1024 = 359,424 bytes, so resizing is
			// needed.
			Assert.True(large.Length > 351 * 1024);
			var resized = share.ResizeImage(large).ToArray();
			Assert.True(resized.Length <= 351 * 1024);
			// One division by 5 turns 600 into 120, which is already under the limit, so the loop
			// stops there.
			Assert.Equal(120, BitmapFactory.DecodeByteArray(resized, 0, resized.Length).Width);

			var small = Image(50, 50, SKEncodedImageFormat.Jpeg);
			// An image already under the limit comes back as the very same bytes.
			Assert.Equal(small, share.ResizeImage(small).ToArray());

			// The expected exception is Java's IllegalArgumentException from Java.Lang, not
			// System.ArgumentException.
			Assert.Throws<IllegalArgumentException>(() => share.ResizeImage(Image(4, 40000, SKEncodedImageFormat.Jpeg)));
		}
	}
}
