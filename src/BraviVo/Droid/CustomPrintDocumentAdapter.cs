/*
 * Print adapter that passes an existing file on disk to the Android print framework unchanged.
 * OnLayout reports a single document with no page count set, and OnWrite streams the file's bytes
 * into the descriptor the framework supplies. FileToPrint must be set before the framework calls
 * either callback, because both read it.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Print;

namespace BraviVo.Droid
{
    internal class CustomPrintDocumentAdapter : PrintDocumentAdapter
    {
        internal String FileToPrint { get; set; }

		internal CustomPrintDocumentAdapter(String fileToPrint)
        {
            FileToPrint = fileToPrint;
        }

        public override void OnLayout(PrintAttributes oldAttributes, PrintAttributes newAttributes, CancellationSignal cancellationSignal, LayoutResultCallback callback, Bundle extras)
        {

            // Checking cancellation first lets the framework abandon a layout it no longer needs.
            if (cancellationSignal.IsCanceled)
            {
                callback.OnLayoutCancelled();
                return;
            }

            // The file path also serves as the document name given to the print framework.
            var info = new PrintDocumentInfo.Builder(FileToPrint)
                .SetContentType(PrintContentType.Document).Build();
            // Passing true tells the framework the layout changed, so it always asks for a fresh
            // write.
            callback.OnLayoutFinished(info, true);
        }

        public override void OnWrite(PageRange[] pages, ParcelFileDescriptor destination, CancellationSignal cancellationSignal,
            WriteResultCallback callback)
        {
            Java.IO.InputStream input = null;
            Java.IO.OutputStream output = null;
            try
            {
                input = new Java.IO.FileInputStream(FileToPrint);
				output = new Java.IO.FileOutputStream(destination.FileDescriptor);
				// Copies in 1 KB chunks, and Read returning -1 at end of stream ends the loop. A
				// 2,500-byte file takes writes of 1024, 1024 and 452 bytes.
				byte[] buf = new byte[1024];
                int bytesRead;

                while ((bytesRead = input.Read(buf)) > 0)
                {
                    output.Write(buf, 0, bytesRead);
                }

                // Reports all pages regardless of the requested ranges, since the whole file was
                // copied.
                callback.OnWriteFinished(new[] { PageRange.AllPages });

            }
            catch (Java.IO.FileNotFoundException e)
            {
                callback.OnWriteFailed(e.Message);
            }
            catch (Exception e)
            {
                callback.OnWriteFailed(e.Message);
            }
            finally
            {
                // Both streams are closed even after a failure, and a stream still null from an
                // early failure is skipped.
                try
                {
                    input?.Close();
                    output?.Close();
                }
                catch (Java.IO.IOException e)
                {
                    e.PrintStackTrace();
                }
            }
        }
    }
}
