// Stand-in for android.graphics (Bitmap, BitmapFactory, Color, PorterDuff, drawables): the image work is done by SkiaSharp.
using System;
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
	public class Bitmap
	{
		internal readonly SKBitmap Pixels;
		internal Bitmap(SKBitmap pixels) { Pixels = pixels; }

		public int Width => Pixels.Width;
		public int Height => Pixels.Height;
		public int GetPixel(int x, int y) => (int)(uint)Pixels.GetPixel(x, y);
		public bool Compress(CompressFormat format, int quality, Stream stream) => Pixels.Encode(stream, format.Format, quality);

		/// <summary>
		/// As on Android, a side of 0 or less is refused.
		/// </summary>
		public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
		{
			if (dstWidth <= 0 || dstHeight <= 0)
				throw new Java.Lang.IllegalArgumentException("width and height must be > 0");
			return new Bitmap(src.Pixels.Resize(new SKImageInfo(dstWidth, dstHeight), new SKSamplingOptions(filter ? SKFilterMode.Linear : SKFilterMode.Nearest)));
		}

		public class CompressFormat
		{
			public static readonly CompressFormat Png = new CompressFormat(SKEncodedImageFormat.Png);
			public static readonly CompressFormat Jpeg = new CompressFormat(SKEncodedImageFormat.Jpeg);
			internal readonly SKEncodedImageFormat Format;
			CompressFormat(SKEncodedImageFormat format) { Format = format; }
		}
	}

	/// <summary>
	/// Each decoder returns null when the data is no image, as on Android.
	/// </summary>
	public static class BitmapFactory
	{
		public static Bitmap DecodeStream(Stream stream) => Wrap(SKBitmap.Decode(stream));
		public static Bitmap DecodeFile(string pathName) => Wrap(SKBitmap.Decode(pathName));
		public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => Wrap(SKBitmap.Decode(new ReadOnlySpan<byte>(data, offset, length)));
		static Bitmap Wrap(SKBitmap pixels) => pixels == null ? null : new Bitmap(pixels);
	}

	/// <summary>
	/// An ARGB colour.
	/// </summary>
	public struct Color
	{
		readonly int argb;
		public Color(int argb) { this.argb = argb; }
		public Color(int r, int g, int b, int a) : this(a << 24 | r << 16 | g << 8 | b) { }

		public byte R => (byte)(argb >> 16);
		public byte G => (byte)(argb >> 8);
		public byte B => (byte)argb;

		public static Color Red => Rgb(255, 0, 0);
		public static Color White => Rgb(255, 255, 255);
		public static Color Rgb(int red, int green, int blue) => new Color(red, green, blue, 255);
		/// <summary>
		/// Only #RRGGBB is read as Android reads it: an #AARRGGBB string has its alpha forced to
		/// opaque, and colour names such as red, which Android accepts, fail in Convert.
		/// </summary>
		public static Color ParseColor(string colorString) => new Color(unchecked((int)(0xff000000 | Convert.ToUInt32(colorString.Substring(1), 16))));
		public static implicit operator int(Color color) => color.argb;
	}

	public static class PorterDuff
	{
		public enum Mode { SrcIn, SrcAtop }
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable
	{
		public (Color Color, PorterDuff.Mode Mode)? ColorFilter { get; private set; }
		public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = (color, mode);
	}

	public class GradientDrawable : Drawable
	{
		readonly Orientation orientation;
		readonly int[] colors;
		public GradientDrawable(Orientation orientation, int[] colors) { this.orientation = orientation; this.colors = colors; }
		public Orientation GetOrientation() => orientation;
		public int[] GetColors() => colors;

		public enum Orientation { RightLeft }
	}
}
