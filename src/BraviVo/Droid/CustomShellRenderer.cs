/*
 * Shell renderer that supplies its own toolbar appearance tracker and hands it the Shell element
 * this renderer displays.
 */
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.Shell), typeof(BraviVo.Droid.CustomShellRenderer))]

namespace BraviVo.Droid
{
    public class CustomShellRenderer : ShellRenderer
    {
        public CustomShellRenderer(Android.Content.Context context)
         : base(context)
        {
        }

        protected override IShellToolbarAppearanceTracker CreateToolbarAppearanceTracker()
        {
            return new CustomToolbarAppearanceTracker() { actualShell = Element };
        }

    }
}
