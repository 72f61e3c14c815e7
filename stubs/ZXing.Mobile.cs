// Stand-in for ZXing.Net.Mobile's Android BarcodeWriter: ZXing.Net's writer with a renderer that paints the BitMatrix into a Bitmap.
using Android.Graphics;
using SkiaSharp;
using ZXing.Common;
using ZXing.Rendering;

namespace ZXing.Mobile
{
	public class BarcodeWriter : BarcodeWriter<Bitmap>
	{
		public BarcodeWriter() { Renderer = new BitmapRenderer(); }
	}

	/// <summary>
	/// Black modules on white.
	/// </summary>
	public class BitmapRenderer : IBarcodeRenderer<Bitmap>
	{
		public Bitmap Render(BitMatrix matrix, BarcodeFormat format, string content) => Render(matrix, format, content, null);

		public Bitmap Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
		{
			var pixels = new SKBitmap(matrix.Width, matrix.Height);
			for (int y = 0; y < matrix.Height; y++)
				for (int x = 0; x < matrix.Width; x++)
					pixels.SetPixel(x, y, matrix[x, y] ? SKColors.Black : SKColors.White);
			return new Bitmap(pixels);
		}
	}
}
