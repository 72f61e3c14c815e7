using System.IO;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Webkit;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using BraviVo.Droid;
using BraviVo.Interfaces;
using Net = Android.Net;
using Path = System.IO.Path;

[assembly: Xamarin.Forms.Dependency(typeof(SaveAndroid))]

class SaveAndroid : ISave
{
    public async Task SaveAndView(string fileName, string contentType, MemoryStream stream)
    {
        // Waits for the user's answer; the write below runs whether or not it is granted.
        if (ContextCompat.CheckSelfPermission(Xamarin.Forms.Forms.Context, Manifest.Permission.WriteExternalStorage) != Permission.Granted)
        {
            await Xamarin.Essentials.Permissions.RequestAsync<Xamarin.Essentials.Permissions.StorageWrite>();
        }

        // The public Downloads folder is outside app storage, which is why write permission is
        // checked first.
        string downloadsDirectory = Environment.GetExternalStoragePublicDirectory(Environment.DirectoryDownloads).AbsolutePath;

        // CreateDirectory does nothing when the folder already exists.
        Directory.CreateDirectory(downloadsDirectory);

        var filePath = Path.Combine(downloadsDirectory, "out.pdf");

        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }
        // ToArray copies the whole buffer from the start, whatever the stream position.
        File.WriteAllBytes(filePath, stream.ToArray());
        // Same path as filePath, as the Java file object FileProvider needs.
        Java.IO.File file = new Java.IO.File(downloadsDirectory, "out.pdf");


        string extension = "pdf";
        string mimeType = MimeTypeMap.Singleton.GetMimeTypeFromExtension(extension);
        Intent intent = new Intent(Intent.ActionView);
        // NewTask is needed because the activity is started from a Forms context rather than from
        // an activity.
        intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);

        // The authority, package name plus ".fileprovider", must match the provider declared in
        // the manifest.
        Net.Uri uri = FileProvider.GetUriForFile(Xamarin.Forms.Forms.Context, Android.App.Application.Context.PackageName + ".fileprovider", file);
        intent.SetDataAndType(uri, mimeType);
        // Lets the chosen viewer read the content URI without storage permission of its own.
        intent.AddFlags(ActivityFlags.GrantReadUriPermission);

        Xamarin.Forms.Forms.Context.StartActivity(Intent.CreateChooser(intent, "Choose App"));
    }

    public Task Show(string title, string message, string filePath)
    {
        // filePath is used as given, so it should be an absolute path.
        var path = Net.Uri.Parse("file://" + filePath);
        var email = string.Empty;
        // A null message becomes an empty subject, and the chooser title below gets the same
        // fallback.
        var subject = message ?? string.Empty;

        var intent = new Intent(Intent.ActionSend);

        intent.PutExtra(Intent.ExtraStream, path);
        intent.PutExtra(Intent.ExtraText, email);
        intent.PutExtra(Intent.ExtraSubject, subject);
        
        intent.SetType("application/pdf");

        var chooserIntent = Intent.CreateChooser(intent, title ?? string.Empty);
        
        chooserIntent.SetFlags(ActivityFlags.ClearTop);
        // SetFlags replaces all flags and AddFlags then adds one, leaving ClearTop plus NewTask.
        chooserIntent.AddFlags(ActivityFlags.NewTask);

        MainActivity.ctx.StartActivity(chooserIntent);

        // All work is done synchronously, so an already completed task is returned.
        return Task.FromResult(true);
    }

    public async Task SaveAndShare(MemoryStream stream)
    {
       
        if (stream.CanSeek)
        {
            // Position does not affect ToArray below.
            stream.Position = 0;
        }
        // Check if as the necessary permissions to save and load the document
        await Xamarin.Essentials.Permissions.RequestAsync<Xamarin.Essentials.Permissions.StorageWrite>();
        await Xamarin.Essentials.Permissions.RequestAsync<Xamarin.Essentials.Permissions.StorageRead>();

        // The requests above only prompt; these status checks decide whether anything is written,
        // and if either permission is denied the method returns without writing or sharing.
        var status = await Xamarin.Essentials.Permissions.CheckStatusAsync<Xamarin.Essentials.Permissions.StorageRead>();
        
        var writeStatus = await Xamarin.Essentials.Permissions.CheckStatusAsync<Xamarin.Essentials.Permissions.StorageWrite>();


        if (status == Xamarin.Essentials.PermissionStatus.Granted && writeStatus == Xamarin.Essentials.PermissionStatus.Granted)
        {
            // Personal resolves to app-private storage, readable by other apps only through the
            // FileProvider URI below.
            string root = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);


            
            Directory.CreateDirectory(root);

            var filePath = Path.Combine(root, "out.pdf");
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            File.WriteAllBytes(filePath, stream.ToArray());

            var path = FileProvider.GetUriForFile(MainActivity.ctx, Android.App.Application.Context.PackageName + ".fileprovider", new Java.IO.File(filePath));
            var email = string.Empty;
            var subject = string.Empty;

            var intent = new Intent(Intent.ActionSend);

            intent.PutExtra(Intent.ExtraStream, path);
            intent.PutExtra(Intent.ExtraText, email);
            intent.PutExtra(Intent.ExtraSubject, subject);

            intent.SetType("application/pdf");

            var chooserIntent = Intent.CreateChooser(intent, string.Empty);

           chooserIntent.SetFlags(ActivityFlags.ClearTop);
           chooserIntent.AddFlags(ActivityFlags.NewTask);

            // MainActivity.ctx must be set before this runs, since the chooser is started from it.
            MainActivity.ctx.StartActivity(chooserIntent);
        }
    }

    public async Task SaveFileAsync(string fileName, string contentType, MemoryStream stream)
    {
        string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);


        Directory.CreateDirectory(path);

        var localFilename = Path.Combine(path, "out.pdf");             

        if (System.IO.File.Exists(localFilename))
        {
            System.IO.File.Delete(localFilename);
        }
        File.WriteAllBytes(localFilename, stream.ToArray());        
        // This authority is fixed rather than built from the package name, so it must match a
        // provider in the manifest.
        Net.Uri uri = FileProvider.GetUriForFile(MainActivity.ctx, "com.zalrorio.myapp.fileprovider", new Java.IO.File(localFilename));

        Intent shareIntent = new Intent();
        shareIntent.SetAction(Intent.ActionSend);
        shareIntent.SetType("application/pdf");
        shareIntent.PutExtra(Intent.ExtraStream, uri);
        Intent chooserIntent = Intent.CreateChooser(shareIntent, "Share via");

        ((Activity)MainActivity.ctx).StartActivityForResult(chooserIntent, 1);
    }
}
