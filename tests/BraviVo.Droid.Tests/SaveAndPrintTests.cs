/*
 * Gets ISave and IPrintService after a launch and checks the files they write, the fileprovider
 * URIs they share and the print jobs they produce. Each save or share call is given a fresh stream
 * from Pdf, and the expected bytes are always the pdf array.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Print;
using BraviVo.Interfaces;
using Xamarin.Forms;
using Xunit;
using static BraviVo.Droid.Tests.Device;

namespace BraviVo.Droid.Tests
{
	public class SaveAndPrintTests
	{
		static readonly byte[] pdf = System.Text.Encoding.ASCII.GetBytes("%PDF-1.4 invoice %%EOF");
		static string Personal => System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

		/// <summary>
		/// A stream whose buffer is longer than its data, as a PDF writer leaves it.
		/// </summary>
		static MemoryStream Pdf()
		{
			var stream = new MemoryStream();
			stream.Write(pdf);
			return stream;
		}

		[Fact]
		public async Task SaveAndView_WritesDownloadsAndOpensAViewer()
		{
			Launch();
			// The name passed in is not used for the file: it is always written as out.pdf in
			// Download.
			await DependencyService.Get<ISave>().SaveAndView("invoice.pdf", "application/pdf", Pdf());
			Assert.Equal(pdf, File.ReadAllBytes(Path.Combine(Android.OS.Environment.ExternalStorageDirectory.Path, "Download", "out.pdf")));
			var view = Shared();
			// The viewer gets a content URI under the fileprovider's external root, not a file
			// path.
			Assert.Equal((Intent.ActionView, "application/pdf", "content://com.zalrorio.myapp.fileprovider/external/Download/out.pdf"), (view.Action, view.Type, view.Data.ToString()));
			Assert.True(view.Flags.HasFlag(ActivityFlags.GrantReadUriPermission));
		}

		[Fact]
		public async Task Show_SharesTheFileWithTitleAndSubject()
		{
			Launch();
			await DependencyService.Get<ISave>().Show("Invoice", "March", "/sdcard/Download/march.pdf");
			Assert.Equal(("Invoice", ActivityFlags.ClearTop | ActivityFlags.NewTask), (Chooser().Extras[Intent.ExtraTitle], Chooser().Flags));
			var send = Shared();
			Assert.Equal((Intent.ActionSend, "application/pdf", "file:///sdcard/Download/march.pdf", "March"), (send.Action, send.Type, send.Extras[Intent.ExtraStream].ToString(), send.Extras[Intent.ExtraSubject]));
		}

		[Fact]
		public async Task SaveAndShare_WritesAndSharesOnlyWhenStorageIsGranted()
		{
			Launch(personGrants: false);
			var file = Path.Combine(Personal, "out.pdf");
			// Deleting first makes sure a file left over from an earlier test cannot satisfy the
			// check below.
			File.Delete(file);
			await DependencyService.Get<ISave>().SaveAndShare(Pdf());
			// Without storage permission nothing is written and no chooser is shown.
			Assert.False(File.Exists(file));
			Assert.Empty(Host.Shown.OfType<Intent>().Where(i => i.Action == Intent.ActionChooser));

			Launch();
			await DependencyService.Get<ISave>().SaveAndShare(Pdf());
			Assert.Equal(pdf, File.ReadAllBytes(file));
			Assert.Equal("content://com.zalrorio.myapp.fileprovider/files/out.pdf", Shared().Extras[Intent.ExtraStream].ToString());
			Assert.Equal(ActivityFlags.ClearTop | ActivityFlags.NewTask, Chooser().Flags);
		}

		[Fact]
		public async Task SaveFileAsync_WritesPersonalAndSharesAContentUri()
		{
			Launch();
			// Like SaveAndView, this ignores the given name and writes out.pdf, but to the
			// personal folder, shared under the fileprovider's files root.
			await DependencyService.Get<ISave>().SaveFileAsync("invoice.pdf", "application/pdf", Pdf());
			Assert.Equal(pdf, File.ReadAllBytes(Path.Combine(Personal, "out.pdf")));
			Assert.Equal("content://com.zalrorio.myapp.fileprovider/files/out.pdf", Shared().Extras[Intent.ExtraStream].ToString());
		}

		[Fact]
		public void Print_SpoolsTheFileUnlessTheLayoutIsCancelled()
		{
			Launch();
			var printer = DependencyService.Get<IPrintService>();
			printer.Print(Pdf(), "invoice.pdf");
			// The stream is first copied to the personal folder under the job's name; the job then
			// spools that file.
			Assert.Equal(pdf, File.ReadAllBytes(Path.Combine(Personal, "invoice.pdf")));
			var job = Host.Shown.OfType<PrintJob>().Single();
			Assert.Equal(("invoice.pdf", "completed"), (job.Name, job.State));
			Assert.Equal(pdf, File.ReadAllBytes(job.Spool));

			PrintManager.PersonCancels = true;
			printer.Print(Pdf(), "cancelled.pdf");
			job = Host.Shown.OfType<PrintJob>().Last();
			Assert.Equal("cancelled", job.State);
			// When the layout is cancelled, the job is marked cancelled and its spool stays empty.
			Assert.Empty(File.ReadAllBytes(job.Spool));

			// The framework may ask for the document after the file is gone.
			var adapter = (PrintDocumentAdapter)Activator.CreateInstance(typeof(MainActivity).Assembly.GetType("BraviVo.Droid.CustomPrintDocumentAdapter"), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { Path.Combine(Personal, "gone.pdf") }, null);
			// Cancelling is turned off again so that the failure comes only from the missing file.
			PrintManager.PersonCancels = false;
			Assert.Equal("failed", new PrintManager().Print("gone.pdf", adapter, null).State);
		}
	}
}
