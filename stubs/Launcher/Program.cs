// The start: does the Android launcher's part, as when the app's icon is tapped: it starts the app's MainLauncher activity.
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;

var launcher = typeof(BraviVo.Droid.MainActivity).Assembly.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
Application.Context.StartActivity(new Intent(Application.Context, launcher).AddFlags(ActivityFlags.NewTask));
