/*
 * Prints a stream by saving it under the given name in the app's documents folder, then handing
 * that file to the system print manager through CustomPrintDocumentAdapter.
 */
using Android.Print;
using Android.Content;
using System.IO;
using Xamarin.Essentials;
using BraviVo.Interfaces;
using Java.IO;
using Xamarin.Forms.Platform.Android;
using System;
using Android.OS;

[assembly: Xamarin.Forms.Dependency(typeof(BraviVo.Droid.PrintService))]

namespace BraviVo.Droid
{
	class PrintService : IPrintService
	{
		public void Print(Stream inputStream, string fileName)
		{
			// Rewinds seekable streams so a stream already read to its end still copies in full. A
			// non-seekable stream copies from its current position.
			if (inputStream.CanSeek)
				inputStream.Position = 0;

			var filePath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), fileName);

			using (var dest = System.IO.File.Create(filePath))
				inputStream.CopyTo(dest);

			PrintManager printMgr = (PrintManager)Xamarin.Essentials.Platform.CurrentActivity.GetSystemService(Context.PrintService);
			PrintDocumentAdapter printAdapter = new CustomPrintDocumentAdapter(filePath);
			printMgr.Print(fileName, printAdapter, null);
		}
	}
}
