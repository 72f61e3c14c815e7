// Stand-in for Android's print framework (Android.Print): PrintManager runs an adapter's layout and write into a spool file, as the framework does.
using System.IO;
using Android.App;
using Android.OS;

namespace Android.Print
{
	public class PrintAttributes { }
	public enum PrintContentType { Document }

	public class PageRange
	{
		public static readonly PageRange AllPages = new PageRange();
	}

	public class PrintDocumentInfo
	{
		public class Builder
		{
			public Builder(string name) { }
			public Builder SetContentType(PrintContentType type) => this;
			public PrintDocumentInfo Build() => new PrintDocumentInfo();
		}
	}

	public abstract class PrintDocumentAdapter
	{
		public abstract void OnLayout(PrintAttributes oldAttributes, PrintAttributes newAttributes, CancellationSignal cancellationSignal, LayoutResultCallback callback, Bundle extras);
		public abstract void OnWrite(PageRange[] pages, ParcelFileDescriptor destination, CancellationSignal cancellationSignal, WriteResultCallback callback);

		public class LayoutResultCallback
		{
			internal bool Finished;
			public void OnLayoutFinished(PrintDocumentInfo info, bool changed) => Finished = true;
			public void OnLayoutCancelled() { }
		}

		public class WriteResultCallback
		{
			internal bool Finished, Failed;
			public void OnWriteFinished(PageRange[] pages) => Finished = true;
			public void OnWriteFailed(string error) => Failed = true;
		}
	}

	public record PrintJob(string Name, string Spool, string State);

	public class PrintManager
	{
		/// <summary>
		/// Whether the device's person cancels the print dialog.
		/// </summary>
		public static bool PersonCancels { get; set; }

		public PrintJob Print(string printJobName, PrintDocumentAdapter documentAdapter, PrintAttributes attributes)
		{
			var spool = Path.Combine(Directory.CreateDirectory(Path.Combine(Host.Root, "spool")).FullName, printJobName);
			File.WriteAllBytes(spool, new byte[0]);
			var signal = new CancellationSignal();
			if (PersonCancels)
				signal.Cancel();
			var layout = new PrintDocumentAdapter.LayoutResultCallback();
			var write = new PrintDocumentAdapter.WriteResultCallback();
			// Layout and write run inside this call, with no print dialog and no OnStart or
			// OnFinish; on Android, Print returns at once and the print UI drives the adapter
			// later.
			documentAdapter.OnLayout(null, attributes, signal, layout, null);
			if (layout.Finished)
				documentAdapter.OnWrite(new[] { PageRange.AllPages }, new ParcelFileDescriptor(spool), signal, write);
			var job = new PrintJob(printJobName, spool, !layout.Finished ? "cancelled" : write.Finished ? "completed" : write.Failed ? "failed" : "created");
			Host.Show(job);
			return job;
		}
	}
}
